/*
 * Shows a panel for a coin reward (type 1) or a gem reward (type 2, added to the bless value) and
 * pays it out at base value or doubled after an ad. setGoldNumber must run first: it stores the
 * kind and amount in mType and gold, fills the texts and schedules the second close button to
 * appear after 5 seconds. Button clicks arrive in clickBtnCallBack, which picks between ad
 * providers with random draws and ends in addCoinsCallBack or fullAdAddCoins. Both add to totals
 * kept by DataManager and refresh the GameBg display.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DoubleCoinPanel : MonoBehaviour
{
    [SerializeField] private Text titleText;
    public Text cashText;
    [SerializeField] private Text desText1;
    [SerializeField] private Text desText2;
    [SerializeField] private Image light;
    [SerializeField] private Text btnText;
    [SerializeField] private Image gemimg;
    [SerializeField] private Button closeBtn2;


    /// <summary>
    /// Reward amount and kind (1 coins, 2 bless), set by setGoldNumber. Both stay 0 until then, so
    /// a click before that pays nothing.
    /// </summary>
    private int gold;
    private int mType;

    /// <summary>
    /// Button events pass these as ints: CLOSE is 0 and DOUBLE is 1.
    /// </summary>
    public enum DoubleType
    {
        CLOSE,
        DOUBLE,
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void showCloseBtn()
    {
        closeBtn2.gameObject.SetActive(true);
    }

    // 按钮点击函数调用
    public void clickBtnCallBack(int pType)
    {
        GameBg.Instance.playCoinsSound();
        if (pType == (int) DoubleType.CLOSE)
        {
            //关闭窗口
            Random.InitState((int) System.DateTime.Now.Ticks);
            // Random.Range with int bounds excludes the maximum, so the draw is 1 to 10, and
            // values 1 to 7 give a 70% chance of paying the base reward with no ad. The generator
            // is reseeded from the clock ticks before each draw.
            int m_random = Random.Range(1, 11);

            if (m_random <= 7)
            {
                //给玩家发钱
                addCoinsCallBack(false);
            }
            else
            {
                Random.InitState((int) System.DateTime.Now.Ticks);
                int r = Random.Range(1, 11);
                // In the other 30%, 3 in 10 draws show an interstitial and the rest a reward ad.
                // Both get a null callback, so fullAdAddCoins pays the base reward right away
                // instead.
                if (r <= 3)
                {
                    AndroidManager.singleton.showGDTInterstitialFullScreenAD(null);
                }
                else
                {
                    BlessAwardManager.singleton.ShowRewardAd(null);
                }

                fullAdAddCoins(false);
                AndroidManager.singleton.closeGDTNativeAd();
            }

            // Hidden here for both branches; in the 70% branch addCoinsCallBack has already done
            // this too.
            closeBtn2.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        else if (pType == (int) DoubleType.DOUBLE)
        {
            //双倍领取
            Random.InitState((int) System.DateTime.Now.Ticks);
            int m_random = Random.Range(1, 11);

            // 30% of draws use the GDT reward ad and 70% the BlessAwardManager one. Either
            // receives addCoinsCallBack, which pays out and closes the panel, so the panel stays
            // open until that callback runs.
            if (m_random <= 3)
            {
                AndroidManager.singleton.showGDTRewardAd(addCoinsCallBack);
            }
            else
            {
                BlessAwardManager.singleton.ShowRewardAd(addCoinsCallBack);
            }
        }
    }

    public void addCoinsCallBack(bool coinsDouble)
    {
        // Type 1 adds to coins and type 2 to the bless value. Doubling multiplies gold by 2, so a
        // reward of 500 adds 1000. A coin total reaching 1,000,000 is not saved by setCoinsNumber.
        if (mType == 1)
        {
            int pCurCoins = DataManager.singleton.getCoinsNumber();
            if (coinsDouble)
            {
                DataManager.singleton.setCoinsNumber(pCurCoins + gold * 2);
            }
            else
            {
                DataManager.singleton.setCoinsNumber(pCurCoins + gold);
            }

            GameBg.Instance.freshCoinsText();
            GameBg.Instance.freshTaskPanel();
        }
        else if (mType == 2)
        {
            BigInteger pCurBless = DataManager.singleton.getBlessValue();
            if (coinsDouble)
            {
                DataManager.singleton.setBlessValue(pCurBless + gold * 2);
            }
            else
            {
                DataManager.singleton.setBlessValue(pCurBless + gold);
            }

            GameBg.Instance.changeBlessValue();
            GameBg.Instance.freshTaskPanel();
        }

        AndroidManager.singleton.closeGDTNativeAd();
        // Stops the pending 5-second reveal so that a closed panel does not turn its close button
        // back on.
        CancelInvoke("showCloseBtn");
        closeBtn2.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void setGoldNumber(int pType, int pNumber)
    {
        mType = pType;
        gold = pNumber;

        // desText1 shows the shortened current coin count, not the reward. It is set here and
        // again in the type 1 and type 2 branches.
        int pCurCoins = DataManager.singleton.getCoinsNumber();
        desText1.text = string.Format("+{0}≈",
            BigIntToShortHelper.BigToShortString(pCurCoins, string.Empty, BigIntToShortHelper.ShortType.ShortLine));

        if (mType == 1)
        {
            titleText.text = "本次获得" + gold + "猪币";

            // 10000 coins equal 1 yuan, rounded to cents: gold 12345 gives 1.2345, times 100 is
            // 123.45, which rounds to 123 and is shown as ¥1.23.
            float cash = gold / 10000f;
            cash = (float) System.Math.Round(cash * 100) / 100;
            cashText.text = "¥" + cash + "元";

            desText1.text = string.Format("+{0}≈",
                BigIntToShortHelper.BigToShortString(pCurCoins, string.Empty,
                    BigIntToShortHelper.ShortType.ShortLine));

            // Current balance in yuan with two decimals, so 25000 coins show as 2.50元.
            float c = pCurCoins / 10000f;
            string text = c.ToString("f2");

            desText2.text = text + "元";
            btnText.text = "猪币翻倍 X 2";

            Invoke("showCloseBtn", 5);
        }
        else if (mType == 2)
        {
            titleText.text = "本次获得" + gold + "宝石";
            desText1.text = string.Format("+{0}≈",
                BigIntToShortHelper.BigToShortString(pCurCoins, string.Empty,
                    BigIntToShortHelper.ShortType.ShortLine));

            float c = pCurCoins / 10000f;
            string text = c.ToString("f2");
            desText2.text = text + "元";

            btnText.text = "宝石翻倍 X 2";
            Invoke("showCloseBtn", 5);
        }
    }


    //全屏广告拿取收益
    public void fullAdAddCoins(bool coinsDouble)
    {
        // Pays the base amount only. Unlike addCoinsCallBack, any type other than 1 goes to the
        // bless value, and this method neither hides the panel nor cancels the close-button timer.
        if (mType == 1)
        {
            var pCurCoins = DataManager.singleton.getCoinsNumber();

            DataManager.singleton.setCoinsNumber(pCurCoins + gold);


            GameBg.Instance.freshCoinsText();
            GameBg.Instance.freshTaskPanel();
        }
        else
        {
            BigInteger pCurBless = DataManager.singleton.getBlessValue();
            DataManager.singleton.setBlessValue(pCurBless + gold);
            GameBg.Instance.changeBlessValue();
            GameBg.Instance.freshTaskPanel();
        }
    }
}
