/*
 * Drives the game through the Scene helper: the constructor wipes saved preferences and reloads
 * the scene before each test, then each test sends text commands to Scene.Tap and checks the text
 * that Scene.Screen returns. Output captures what an action writes to the console, for results
 * that only show up as printed text. Parallel runs are turned off because PlayerPrefs, the scene
 * and Console.Out are shared by every test.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each part of the game, through the scene that the example loads and the engine's frames.</summary>
public class SceneTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so this runs before each one; clearing prefs before
    /// Load stops progress saved by one test from leaking into the next.
    /// </summary>
    public SceneTests()
    {
        PlayerPrefs.DeleteAll();
        Scene.Load();
    }

    /// <summary>
    /// Restores the previous writer in finally so a throwing action cannot leave the console
    /// redirected; returns only what was written while the action ran.
    /// </summary>
    internal static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }

    [Fact]
    public void LoginPanelRefusesUntickedThenSignsInAsVisitorOnce()
    {
        Scene.Tap("LoadingPanel clickBtnCallBack 2");
        Assert.Contains("chooseBtn [game/radiobox1]", Scene.Screen());
        Scene.Tap("LoadingPanel clickBtnCallBack 1");
        Assert.Contains("notice: 请先阅读并同意隐私政策和用户协议", Scene.Screen());
        Assert.DoesNotContain("DoubleCoinPanel", Scene.Screen());
        // The notice is expected to be gone once 3.1 seconds of game time have passed.
        Scene.Tap("wait 3.1");
        Assert.DoesNotContain("notice", Scene.Screen());

        Scene.Tap("LoadingPanel clickBtnCallBack 2");
        Assert.Contains("chooseBtn [game/radiobox2]", Scene.Screen());
        Assert.Contains("termsofuse", Output(() => Scene.Tap("LoadingPanel clickBtnCallBack 3")));
        Assert.Contains("privacyPolicy", Output(() => Scene.Tap("LoadingPanel clickBtnCallBack 4")));
        Scene.Tap("LoadingPanel clickBtnCallBack 1");
        Assert.DoesNotContain("LoadingPanel", Scene.Screen());
        Assert.Contains("titleText: 本次获得5000猪币", Scene.Screen());
    }

    [Fact]
    public void RewardPopupShowsCloseButtonAfterFiveSecondsAndPaysDouble()
    {
        Scene.Tap("GameBg showBigRedPacket 1");
        Scene.Tap("DoubleCoinPanel setGoldNumber 1 400");
        // 400 gold shows as ¥0.04, and closing with button 1 pays double, giving 800 coins.
        Assert.Contains("cashText: ¥0.04元", Scene.Screen());
        // 4.9 then 0.2 puts the clock at 5.1 seconds, bracketing the five-second mark.
        Scene.Tap("wait 4.9");
        Assert.DoesNotContain("closeBtn2", Scene.Screen());
        Scene.Tap("wait 0.2");
        Assert.Contains("closeBtn2", Scene.Screen());

        Scene.Tap("DoubleCoinPanel clickBtnCallBack 1");
        Assert.DoesNotContain("DoubleCoinPanel", Scene.Screen());
        Assert.Contains("coinsText: 800", Scene.Screen());
    }

    [Fact]
    public void RedPacketRainFallsShowsAnAdAndStopsAtSixteenSeconds()
    {
        Scene.Tap("RedPacketManager showRedPacketRain");
        Scene.Tap("wait 6");
        // Reads the count after "RedPacket x" on screen; six seconds in it must be 15 to 18.
        int falling = int.Parse(Regex.Match(Scene.Screen(), @"RedPacket x(\d+)").Groups[1].Value);
        Assert.InRange(falling, 15, 18);

        // The clock reaches 15 seconds; 15.9 keeps the rain and 16.1 ends it.
        Assert.Contains("reward ad", Output(() => Scene.Tap("wait 9")));
        Scene.Tap("wait 0.9");
        Assert.Contains("RedPacketManager", Scene.Screen());
        Scene.Tap("wait 0.2");
        Assert.DoesNotContain("RedPacketManager", Scene.Screen());
    }

    [Fact]
    public void CaughtRedPacketClicksAndOpensThePopup()
    {
        Scene.Tap("RedPacketManager showRedPacketRain");
        Scene.Tap("wait 0.5");
        Assert.Contains("(sound) btnClickSound", Output(() => Scene.Tap("RedPacket clickRedPacketCallBack")));
        // Pulls the gold amount from the popup title text.
        int gold = int.Parse(Regex.Match(Scene.Screen(), @"本次获得(\d+)猪币").Groups[1].Value);
        Assert.InRange(gold, 100, 1000);
    }

    [Fact]
    public void SavedProgressIsReadBackOnTheNextStart()
    {
        Scene.Tap("LoadingPanel clickBtnCallBack 1");
        Scene.Tap("DoubleCoinPanel clickBtnCallBack 0");

        // This second Load skips the constructor, so prefs saved above survive and the login panel
        // stays hidden.
        Scene.Load();
        Assert.DoesNotContain("LoadingPanel", Scene.Screen());
        Assert.Contains("coinsText: 5000", Scene.Screen());
    }

    [Fact]
    public void DebugLogPrintsClassNameAndContent()
    {
        Assert.Contains("Demo:hello", Output(() => Scene.Tap("LogManager DebugLog Demo hello")));
    }
}
