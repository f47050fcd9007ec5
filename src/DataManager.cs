/*
 * Persists the game's progress and daily counters in Unity PlayerPrefs, with one key per value,
 * through paired getter and setter methods. Other code reaches it through its singleton and reads
 * or writes each value on demand, so nothing is cached here and every call goes straight to
 * PlayerPrefs. Large totals such as the bless value are stored as decimal strings and parsed back
 * into BigInteger, while most flags are stored as 0 or 1 integers. Several setters clamp their
 * input to a maximum before saving, and getters supply the default used before a key has ever been
 * written.
 */
using System.Text;
using UnityEngine;

public class DataManager : Singleton<DataManager>
{
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool getFirstOpenGame()
    {
        // The key is absent until setFirstOpenGame runs, so the default 0 makes this return true
        // on the very first launch and false from then on.
        int pIndex = PlayerPrefs.GetInt("first_open", 0);
        bool pRet;
        if (pIndex == 0)
        {
            pRet = true;
        }
        else
        {
            pRet = false;
        }
        return pRet;
    }

    public void setFirstOpenGame()
    {
        PlayerPrefs.SetInt("first_open", 1);
    }

    // 猪升级
    public void setItemLevel(int pIndex, int pValue)
    {
        // Levels are capped at 50 but never floored. Each slot gets its own key, so index 3 is
        // stored under "position3".
        if (pValue > 50)
            pValue = 50;
        PlayerPrefs.SetInt("position" + pIndex, pValue);
    }

    public int getItemLevel(int pIndex)
    {
        return PlayerPrefs.GetInt("position" + pIndex, 0);
    }

    //当前信仰
    public void setBlessValue(BigInteger pValue)
    {
        string pStr = pValue.ToString();
        PlayerPrefs.SetString("bless", pStr);
    }

    public BigInteger getBlessValue()
    {
        // A fresh save starts with 5000 bless. The value is kept as a decimal string rather than
        // an int key and is parsed back on every read.
        string pStr = PlayerPrefs.GetString("bless", "5000");
        BigInteger pValue = new BigInteger(pStr);
        return pValue;
    }

    public void setUnlockPigMaxLv(int pMaxLv)
    {
        PlayerPrefs.SetInt("unlockMaxLv", pMaxLv);
    }

    public int getUnlockPigMaxLv()
    {
        // Defaults to 1 before any unlock has been saved.
        return PlayerPrefs.GetInt("unlockMaxLv", 1);
    }

    //猪币
    public void setCoinsNumber(int coinNum)
    {
        // Totals of 1,000,000 or more are silently not written, so the previous stored value
        // stays. DoubleCoinPanel depends on this when it adds a reward to the current total.
        if (coinNum < 1000000)
            PlayerPrefs.SetInt("coinsNumber", coinNum);
    }

    public int getCoinsNumber()
    {
        return PlayerPrefs.GetInt("coinsNumber", 0);
    }

    //设置登陆次数
    public void setLoginCounts(int p_count)
    {
        PlayerPrefs.SetInt("login_count", p_count);
    }

    //get login counts
    public int getLoginCounts()
    {
        // No default is given, so PlayerPrefs returns 0 when the key was never set. The same holds
        // for the other getters here that omit one.
        return PlayerPrefs.GetInt("login_count");
    }

    //set video counts
    public void setEverydayWatchVideoCounts(int p_count)
    {
        // Daily counters are capped on write: videos at 6, bought pigs at 5, awards at 20,
        // syntheses at 6 and the new-pig flag at 1. None are floored, and nothing in this class
        // resets them per day.
        if (p_count > 6)
            p_count = 6;
        PlayerPrefs.SetInt("videos_count", p_count);
    }

    //get video counts
    public int getEverydayWatchVideoCounts()
    {
        return PlayerPrefs.GetInt("videos_count", 0);
    }

    public void setEverydayBuyPigCounts(int p_count)
    {
        if (p_count > 5)
            p_count = 5;
        // Uses the bare key "pig_count", which stays separate from the level-suffixed float keys
        // of setBuyPigCount, such as "pig_count2".
        PlayerPrefs.SetInt("pig_count", p_count);
    }

    public int getEverydayBuyPigCounts()
    {
        return PlayerPrefs.GetInt("pig_count");
    }

    public void setEverydayAwardCounts(int p_count)
    {
        if (p_count > 20)
            p_count = 20;
        PlayerPrefs.SetInt("award_count", p_count);
    }

    public int getEverydayAwardCounts()
    {
        return PlayerPrefs.GetInt("award_count", 0);
    }

    public void setEverydaySynthesisCounts(int p_count)
    {
        if (p_count > 6)
            p_count = 6;
        PlayerPrefs.SetInt("synthesi_count", p_count);
    }

    public int getEverydaySynthesisCounts()
    {
        return PlayerPrefs.GetInt("synthesi_count");
    }

    public void setUpgradeNewPig(int p_count)
    {
        if (p_count > 1)
            p_count = 1;
        PlayerPrefs.SetInt("newpig_count", p_count);
    }

    public int getUpgradeNewPig()
    {
        return PlayerPrefs.GetInt("newpig_count");
    }

    public void setBuyPigCount(int pLevel, float pCount)
    {
        // Stored as a float under a level-suffixed key. A level that was never set reads back as
        // 0.
        PlayerPrefs.SetFloat("pig_count" + pLevel, pCount);
    }

    public float getBuyPigCount(int pLevel)
    {
        return PlayerPrefs.GetFloat("pig_count" + pLevel);
    }

    //per second add num
    public void setPerSecondsAddBless(BigInteger pValue)
    {
        string pStr = pValue.ToString();
        PlayerPrefs.SetString("per_seconds", pStr);
    }

    public BigInteger getPerSecondsAddBless()
    {
        // Starts at "0", so a fresh save gains no bless per second.
        string pStr = PlayerPrefs.GetString("per_seconds", "0");
        BigInteger pValue = new BigInteger(pStr);
        return pValue;
    }

    public void setWillProduceLv(int pLv)
    {
        PlayerPrefs.SetInt("will_lv", pLv);
    }

    public int getWillProduceLv()
    {
        // Defaults to level 1 before anything has been stored.
        return PlayerPrefs.GetInt("will_lv", 1);
    }

    public void setShowBubbleCounts(int pCounts)
    {
        PlayerPrefs.SetInt("showBubbleCounts", pCounts);
    }

    public int getShowBubbleCounts()
    {
        // A fresh save reports 3 bubbles.
        return PlayerPrefs.GetInt("showBubbleCounts", 3);
    }

    //// 新手引导
    public void setGuideFinish(bool pRet)
    {
        if (pRet)
        {
            PlayerPrefs.SetInt("guideFinish", 1);
        }
        else
        {
            PlayerPrefs.SetInt("guideFinish", 0);
        }
    }

    public bool getGuideFinish()
    {
        // The default of 1 means the guide counts as finished until setGuideFinish(false) stores
        // 0.
        int pIndex = PlayerPrefs.GetInt("guideFinish", 1);
        if (pIndex == 0)
            return false;
        return true;
    }

    //// 离线提示
    public void SetLastPlayTime(string pTime)
    {
        PlayerPrefs.SetString("lastTime", pTime);
    }

    public string GetLastPlayTime()
    {
        // The time is kept as an opaque string. "0" is returned before any time was saved, so
        // callers that parse it must handle that value.
        return PlayerPrefs.GetString("lastTime", "0");
    }

    public void setDailyRewardGet(int pIndex, bool pRet)
    {
        if (pRet)
        {
            PlayerPrefs.SetInt("DailyReward" + pIndex, 1);
        }
        else
        {
            PlayerPrefs.SetInt("DailyReward" + pIndex, 0);
        }
    }

    public bool getDailyRewardGet(int pIndex)
    {
        // Only a stored 1 counts as claimed. An unset day reads 0 and returns false.
        int pRet = PlayerPrefs.GetInt("DailyReward" + pIndex);
        if (pRet == 1)
            return true;
        return false;
    }

    //// 成就信仰
    public void setAchievementGet(int pLv, bool pRet)
    {
        if (pRet)
        {
            PlayerPrefs.SetInt("Achievement" + pLv, 1);
        }
        else
        {
            PlayerPrefs.SetInt("Achievement" + pLv, 0);
        }
    }

    public bool getAchievementGet(int pLv)
    {
        // Follows the same rule as daily rewards, keyed by level (for example "Achievement4"), so
        // an unset level means false.
        int pRet = PlayerPrefs.GetInt("Achievement" + pLv);
        if (pRet == 1)
            return true;
        return false;
    }

    // 加速打工
    public int getWorkStatus(int pIndex)
    {
        // -1 marks a slot that was never written, as long as callers never store -1 themselves.
        return PlayerPrefs.GetInt("workIndex" + pIndex, -1);
    }

    public void setWorkStatus(int pIndex, int pValue)
    {
        PlayerPrefs.SetInt("workIndex" + pIndex, pValue);
    }

    public int getCutDownTime()
    {
        return PlayerPrefs.GetInt("cutDown");
    }

    public void setCutDownTime(int pTime)
    {
        PlayerPrefs.SetInt("cutDown", pTime);
    }

    public void setLoginTime(string dataStr)
    {
        PlayerPrefs.SetString("login_time", dataStr);
    }

    public void setPlayTime(string timeStr)
    {
        PlayerPrefs.SetString("play_time", timeStr);
    }

    public string getWorkEndTime()
    {
        return PlayerPrefs.GetString("end_time");
    }

    public void setWorkEndTime(string endTime)
    {
        PlayerPrefs.SetString("end_time", endTime);
    }

    public void setProduceTimes(bool pRet)
    {
        if (pRet)
        {
            // true increments the stored count by one through a read and a write; false resets it
            // to 0.
            int pCount = getProduceTimes();
            pCount++;
            PlayerPrefs.SetInt("produce_time", pCount);
        }
        else
        {
            PlayerPrefs.SetInt("produce_time", 0);
        }
    }

    //获得有产出的次数
    public int getProduceTimes()
    {
        return PlayerPrefs.GetInt("produce_time");
    }

    ///// 工作名称
    public void setWorkingName(string pName)
    {
        PlayerPrefs.SetString("work_name", pName);
    }

    public string getWorkingName()
    {
        return PlayerPrefs.GetString("work_name");
    }

    ///////// 玩游戏天数
    public void addPlayDays()
    {
        // Read, increment and write, starting from 0 on a fresh save.
        int count = getPlayDays();
        count++;
        PlayerPrefs.SetInt("play_day", count);
    }

    public int getPlayDays()
    {
        return PlayerPrefs.GetInt("play_day");
    }

    //设置当前是否有下雨动画 
    public void setCurrentDayRain(int pBool)
    {
        PlayerPrefs.SetInt("current_rain", pBool);
    }

    public bool getCurrentDayRain()
    {
        // setCurrentDayRain stores any int, but only exactly 1 reads back as true.
        int pResult = PlayerPrefs.GetInt("current_rain");
        if (pResult == 1)
            return true;

        return false;
    }

    //// 获得用户名
    public string getUserName()
    {
        return PlayerPrefs.GetString("user_name");
    }

    public void setUserName(string pName)
    {
        PlayerPrefs.SetString("user_name", pName);
    }

    public void setTodayRewardCounts(int pTimes)
    {
        PlayerPrefs.SetInt("today_reward", pTimes);
    }

    public int getTodayRewardCounts()
    {
        // A fresh save reports 5 reward counts.
        return PlayerPrefs.GetInt("today_reward", 5);
    }
    
    //设置还剩多少次随机插屏广告
    public void setCloseShowAdCounts(int pCount)
    {
        PlayerPrefs.SetInt("close_show",pCount);
    }

    public int getCloseShowAdCounts()
    {
        return PlayerPrefs.GetInt("close_show",0);
    }

    //////////////////// 新人红包
    public void setNewUserRedPacket(int pRet)
    {
        PlayerPrefs.SetInt("new_user", pRet);
    }

    public bool getNewUserRedPacket()
    {
        // The default of 1 keeps the new-user packet available until 0 is stored.
        int pRet = PlayerPrefs.GetInt("new_user", 1);
        if (pRet == 0)
            return false;
        return true;
    }
}
