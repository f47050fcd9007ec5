/*
 * Shows the coin count, the shortened bless value and the daily task counts read from DataManager
 * when Start runs. It plays its two sounds on request and opens the DoubleCoinPanel with an amount
 * for a red packet. Awake publishes the instance so other scripts can reach it.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The main game screen: coins, bless value and the day's tasks, its sounds, and the reward popup.
/// </summary>
public class GameBg : MonoBehaviour
{
    public static GameBg Instance;

    [SerializeField] private Text coinsText;
    [SerializeField] private Text blessText;
    [SerializeField] private Text taskText;
    [SerializeField] private AudioSource coinsSound;
    [SerializeField] private AudioSource btnClickSound;
    [SerializeField] private DoubleCoinPanel doubleCoinPanel;

    void Awake()
    {
        // Awake runs before any Start, so other scripts can read Instance in theirs; a later
        // GameBg would replace it.
        Instance = this;
    }

    void Start()
    {
        freshCoinsText();
        changeBlessValue();
        freshTaskPanel();
    }

    public void freshCoinsText()
    {
        coinsText.text = DataManager.singleton.getCoinsNumber().ToString();
    }

    public void changeBlessValue()
    {
        blessText.text = BigIntToShortHelper.BigToShortString(DataManager.singleton.getBlessValue(), string.Empty,
            BigIntToShortHelper.ShortType.ShortLine);
    }

    // 每日任务
    public void freshTaskPanel()
    {
        DataManager pData = DataManager.singleton;
        // The denominators match the caps DataManager puts on these counts, as the tests check.
        taskText.text = "看视频 " + pData.getEverydayWatchVideoCounts() + "/6"
                        + " 买猪 " + pData.getEverydayBuyPigCounts() + "/5"
                        + " 领奖 " + pData.getEverydayAwardCounts() + "/20"
                        + " 合成 " + pData.getEverydaySynthesisCounts() + "/6"
                        + " 新猪 " + pData.getUpgradeNewPig() + "/1";
    }

    public void playCoinsSound()
    {
        coinsSound.Play();
    }

    public void playBtnClickSound()
    {
        btnClickSound.Play();
    }

    // pType 0: 新人红包, once, 5000 coins. pType 1: a red packet caught in the rain, 100 to 1000 coins.
    public void showBigRedPacket(int pType)
    {
        int pGold;
        if (pType == 0)
        {
            if (!DataManager.singleton.getNewUserRedPacket())
                return;
            // Clearing the flag before the panel opens makes a second call return above, so the
            // 5000 is offered once.
            DataManager.singleton.setNewUserRedPacket(0);
            pGold = 5000;
        }
        else
        {
            // The int Range leaves out its upper bound, so 1001 gives at most 1000.
            pGold = Random.Range(100, 1001);
        }

        doubleCoinPanel.gameObject.SetActive(true);
        doubleCoinPanel.setGoldNumber(1, pGold);
    }
}
