// Plays Unity's part: loads the scene, then reads one tap or "wait N" a line from standard input
// and prints what the screen shows after each.
using System;

Scene.Load();
Console.WriteLine(Scene.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    Console.WriteLine("> " + line);
    try
    {
        Scene.Tap(line);
    }
    catch (FormatException)
    {
        Console.WriteLine("bad argument: " + line);
    }
    Console.WriteLine(Scene.Screen());
}
