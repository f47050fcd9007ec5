/*
 * Checks DataManager's defaults and caps, the bless storage, the short number format and the
 * popups, driving the scene with the same tap strings the console takes. xUnit makes a new
 * instance for each test, so the constructor wipes saved prefs and reloads the scene before each
 * one. The tests share the prefs file and static state, which xUnit's sequential running of one
 * class's tests keeps apart.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the game rests on.</summary>
public class RuleTests
{
    public RuleTests()
    {
        // Prefs are wiped first so the reloaded scene's Start reads fresh-install values.
        PlayerPrefs.DeleteAll();
        Scene.Load();
    }

    [Fact]
    public void DataManagerFreshInstallDefaults()
    {
        DataManager data = DataManager.singleton;
        Assert.True(data.getFirstOpenGame());
        Assert.True(data.getNewUserRedPacket());
        Assert.True(data.getGuideFinish());
        Assert.Equal("5000", data.getBlessValue().ToString());
        Assert.Equal(0, data.getCoinsNumber());
        Assert.Equal(1, data.getUnlockPigMaxLv());
        Assert.Equal(3, data.getShowBubbleCounts());
        Assert.Equal(5, data.getTodayRewardCounts());
        Assert.Equal(-1, data.getWorkStatus(2));
    }

    [Fact]
    public void DataManagerCapsItsValues()
    {
        DataManager data = DataManager.singleton;
        data.setItemLevel(3, 51);
        Assert.Equal(50, data.getItemLevel(3));
        data.setCoinsNumber(999999);
        // The previous value is 999999 too, so the check holds whether an over-limit value is
        // clamped or refused.
        data.setCoinsNumber(1000000);
        Assert.Equal(999999, data.getCoinsNumber());
        data.setEverydayWatchVideoCounts(7);
        Assert.Equal(6, data.getEverydayWatchVideoCounts());
        data.setEverydayBuyPigCounts(6);
        Assert.Equal(5, data.getEverydayBuyPigCounts());
        data.setEverydayAwardCounts(21);
        Assert.Equal(20, data.getEverydayAwardCounts());
        data.setEverydaySynthesisCounts(7);
        Assert.Equal(6, data.getEverydaySynthesisCounts());
        data.setUpgradeNewPig(2);
        Assert.Equal(1, data.getUpgradeNewPig());
    }

    [Fact]
    public void BlessValueIsKeptAsAStringAndReadBackPlusAnInt()
    {
        DataManager.singleton.setBlessValue(new BigInteger("123456789012345678901234567890"));
        Assert.Equal("123456789012345678901234567890", PlayerPrefs.GetString("bless"));
        // The int 1 turns into a BigInteger implicitly, and the sum lies far past the range of
        // long.
        Assert.Equal("123456789012345678901234567891", (DataManager.singleton.getBlessValue() + 1).ToString());
    }

    [Fact]
    public void ShortStringsUseWanAndYiWithAtMostTwoDecimals()
    {
        BigIntToShortHelper.ShortType line = BigIntToShortHelper.ShortType.ShortLine;
        Assert.Equal("9999", BigIntToShortHelper.BigToShortString(9999, string.Empty, line));
        Assert.Equal("2.5万", BigIntToShortHelper.BigToShortString(25000, string.Empty, line));
        // 123456 * 100 / 10000 = 1234 hundredths, giving "12" and then ".34"; 25000 gives 250, so
        // "2" and "50" trimmed to ".5"; 10000 gives 100, with no decimals.
        Assert.Equal("12.34万", BigIntToShortHelper.BigToShortString(123456, string.Empty, line));
        Assert.Equal("3亿", BigIntToShortHelper.BigToShortString(300000000, string.Empty, line));
        Assert.Equal("1万+", BigIntToShortHelper.BigToShortString(10000, "+", line));
    }

    [Fact]
    public void WeChatSignInIsRefusedWhileUntickedAndPaysNoPacket()
    {
        Scene.Tap("LoadingPanel clickBtnCallBack 2");
        Scene.Tap("LoadingPanel clickBtnCallBack 0");
        Assert.Contains("LoadingPanel", Scene.Screen());
        Assert.True(DataManager.singleton.getFirstOpenGame());

        // The same pair of taps was refused before and is accepted now, so the tap with 2 changed
        // state between them.
        Scene.Tap("LoadingPanel clickBtnCallBack 2");
        Scene.Tap("LoadingPanel clickBtnCallBack 0");
        Assert.DoesNotContain("LoadingPanel", Scene.Screen());
        Assert.DoesNotContain("DoubleCoinPanel", Scene.Screen());
        Assert.False(DataManager.singleton.getFirstOpenGame());
    }

    [Fact]
    public void NewPlayerRedPacketIsPaidOnlyOnce()
    {
        Scene.Tap("GameBg showBigRedPacket 0");
        Scene.Tap("DoubleCoinPanel clickBtnCallBack 0");
        // With the flag cleared by the first call, this one opens nothing, and the coins show the
        // single 5000 payout.
        Scene.Tap("GameBg showBigRedPacket 0");
        Assert.DoesNotContain("DoubleCoinPanel", Scene.Screen());
        Assert.Equal(5000, DataManager.singleton.getCoinsNumber());
    }

    [Fact]
    public void PopupTextsForCoinsAndGemsAndGemsPayIntoBless()
    {
        DataManager.singleton.setCoinsNumber(25000);
        Scene.Tap("GameBg showBigRedPacket 1");
        // Setting the amount directly replaces the random one from the line above, so the texts
        // are fixed.
        Scene.Tap("DoubleCoinPanel setGoldNumber 1 15000");
        string screen = Scene.Screen();
        Assert.Contains("titleText: 本次获得15000猪币", screen);
        Assert.Contains("cashText: ¥1.5元", screen);
        Assert.Contains("desText1: +2.5万≈", screen);
        Assert.Contains("desText2: 2.50元", screen);
        Assert.Contains("btnText: 猪币翻倍 X 2", screen);

        Scene.Tap("DoubleCoinPanel setGoldNumber 2 300");
        Assert.Contains("titleText: 本次获得300宝石", Scene.Screen());
        Assert.Contains("btnText: 宝石翻倍 X 2", Scene.Screen());
        Scene.Tap("DoubleCoinPanel clickBtnCallBack 1");
        // Fresh bless 5000 plus the 300 gems doubled by argument 1: 5000 + 600 = 5600.
        Assert.Contains("blessText: 5600", Scene.Screen());
    }

    [Fact]
    public void DoublePaysTwiceAndClosePaysOnceWhicheverBranchRuns()
    {
        for (int i = 0; i < 20; i++)
        {
            int coins = DataManager.singleton.getCoinsNumber();
            Scene.Tap("GameBg showBigRedPacket 1");
            Scene.Tap("DoubleCoinPanel setGoldNumber 1 100");
            Scene.Tap("DoubleCoinPanel clickBtnCallBack " + i % 2);
            // Argument 0 pays the amount once and 1 pays it twice, e.g. round i = 3 expects coins
            // + 200.
            Assert.Equal(coins + 100 * (1 + i % 2), DataManager.singleton.getCoinsNumber());
            Assert.DoesNotContain("DoubleCoinPanel", Scene.Screen());
        }
    }
}
