// Stand-in for the phone's ad SDKs, which can't be had here: it shows no ad, names it in one line,
// and reports it closed at once, a reward ad as watched to the end.
using System;

public static class AdSdk
{
    /// <summary>Returns true: the ad was closed, and a reward ad was watched to the end.</summary>
    public static bool Show(string adName)
    {
        Console.WriteLine("(ad) " + adName + " shown and closed");
        return true;
    }

    public static void Close(string adName) => Console.WriteLine("(ad) " + adName + " closed");
}
