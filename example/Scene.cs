// The engine's part: loads the scene as Unity would, delivers taps and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code, setting each serialized field by reflection as Unity's loader would,
/// then plays one frame so the active behaviours run Start. Tap turns a line of text into engine
/// time or a reflective call of a public method on the first active component whose type name
/// matches. Screen walks the same roots list. Load must come first, and each call replaces the
/// scene. Objects made with no parent through new GameObject are not in roots, so they are never
/// shown or tapped.
/// </summary>
public static class Scene
{
    private static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>Builds the scene's objects, sets their serialized fields, and plays the first frame.</summary>
    public static void Load()
    {
        // Clearing first drops the behaviours and clock of an earlier scene, so each Load, as in
        // every test, starts at time 0.
        Engine.Reset();
        roots.Clear();

        GameBg gameBg = Add<GameBg>(null, "GameBg");
        DoubleCoinPanel panel = Add<DoubleCoinPanel>(gameBg, "DoubleCoinPanel");
        Fill<Text>(panel, "titleText", "cashText", "desText1", "desText2", "btnText");
        Fill<Image>(panel, "light", "gemimg");
        Button closeBtn = Add<Button>(panel, "closeBtn2");
        closeBtn.gameObject.SetActive(false);
        Serialize(panel, "closeBtn2", closeBtn);
        // Because the panel is hidden before the first frame, its Start waits until it is shown,
        // and Screen and Tap both skip it and its children.
        panel.gameObject.SetActive(false);
        Fill<Text>(gameBg, "coinsText", "blessText", "taskText");
        Fill<AudioSource>(gameBg, "coinsSound", "btnClickSound");
        Serialize(gameBg, "doubleCoinPanel", panel);

        LoadingPanel loading = Add<LoadingPanel>(null, "LoadingPanel");
        Button chooseBtn = Add<Button>(loading, "chooseBtn");
        chooseBtn.gameObject.AddComponent<Image>();
        Serialize(loading, "chooseBtn", chooseBtn);
        GameObject notice = new GameObject("notice");
        notice.AddComponent<Text>();
        Serialize(loading, "noticePre", notice);
        RectTransform loginBg = Add<RectTransform>(loading, "loginBg");
        loginBg.rect = new Rect { width = 1080f, height = 1920f };
        Serialize(loading, "loginBg", loginBg.gameObject);

        RedPacketManager rain = Add<RedPacketManager>(null, "RedPacketManager");
        GameObject envelope = new GameObject("RedPacket");
        envelope.AddComponent<RedPacket>();
        Serialize(rain, "redPacketPre", envelope);

        Add<LogManager>(null, "LogManager");
        // This frame runs Start on each active behaviour, so GameBg fills its texts before Program
        // prints the first screen.
        Engine.Frame();
    }

    /// <summary>A tap such as "LoadingPanel clickBtnCallBack 1", or "wait N" to play N seconds.</summary>
    public static void Tap(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only a two-word line such as "wait 1.5" plays time; Engine.Run rounds it to whole
        // 0.02-second frames, 75 in that case.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
            return;
        }
        Component target = words.Length < 2 ? null : roots.Select(r => Find(r.transform, words[0])).FirstOrDefault(c => c != null);
        MethodInfo method = target?.GetType().GetMethod(words[1]);
        // GetMethod(string) sees public methods only, and the word count must fit:
        // "DoubleCoinPanel setGoldNumber 1 15000" needs a method with two parameters.
        if (method == null || method.GetParameters().Length != words.Length - 2)
        {
            Console.WriteLine("unknown: " + line);
            return;
        }
        // A word that doesn't convert throws FormatException, which Program catches and reports.
        object[] args = method.GetParameters()
            .Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, args);
    }

    /// <summary>Each active object, indented under its parent, with its text or sprite.</summary>
    public static string Screen()
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in roots)
            Describe(root.transform, "", lines);
        // Identical lines anywhere in the list collapse into the first one with a count, e.g.
        // three equal lines become one ending in " x3".
        return string.Join(Environment.NewLine, lines.GroupBy(l => l).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
    }

    private static void Describe(Transform transform, string indent, List<string> lines)
    {
        GameObject gameObject = transform.gameObject;
        // Returning here skips the whole subtree, so a child of a hidden object stays out even
        // with its own flag on.
        if (!gameObject.activeSelf)
            return;
        Text text = gameObject.GetComponent<Text>();
        Sprite sprite = gameObject.GetComponent<Image>()?.sprite;
        lines.Add(indent + gameObject.name + (text != null ? ": " + text.text : "") + (sprite != null ? " [" + sprite.name + "]" : ""));
        for (int i = 0; i < transform.childCount; i++)
            Describe(transform.GetChild(i), indent + "  ", lines);
    }

    private static Component Find(Transform transform, string name)
    {
        if (!transform.gameObject.activeSelf)
            return null;
        Component own = transform.gameObject.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name);
        if (own != null)
            return own;
        for (int i = 0; i < transform.childCount; i++)
        {
            Component found = Find(transform.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    private static T Add<T>(Component parent, string name) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        if (parent == null)
            roots.Add(gameObject);
        return gameObject.AddComponent<T>();
    }

    /// <summary>A child object with a T for each field, set on the owner as Unity's loader does.</summary>
    private static void Fill<T>(Component owner, params string[] fields) where T : Component
    {
        foreach (string field in fields)
            Serialize(owner, field, Add<T>(owner, field));
    }

    private static void Serialize(Component owner, string field, object value)
    {
        // A misspelt name or a private field of a base class gives null here, and the call then
        // throws NullReferenceException.
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
    }
}
