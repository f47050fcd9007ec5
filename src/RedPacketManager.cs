/*
 * Runs a timed red packet rain: showRedPacketRain spawns a packet every 0.3 seconds, shows a
 * reward ad after 15 seconds, then stops spawning and hides this object after 16. Each packet
 * starts at the top at a random x and is destroyed when its five-second tween ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class RedPacketManager : MonoBehaviour
{
    [SerializeField]
    GameObject redPacketPre;
    // Start is called before the first frame update
    void Start()
    {
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
    }

    public void showRedPacketRain()
    {
        InvokeRepeating("produceRedPacket", 0f, 0.3f);
        //提示看广告
        Invoke("showRewardAd", 15f);
        Invoke("cancleRedPacketRain", 16f);
    }

    void showRewardAd()
    {
        //先随机
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        // The int overload excludes the upper bound, so this yields 1 to 10; values 1 to 3 (three
        // in ten) take the first ad branch.
        int randomNum = UnityEngine.Random.Range(1, 11);
        if (randomNum <= 3)
        {
            //触发视频广告
            AndroidManager.singleton.showGDTRewardAd(todonothing);
        }
        else
        {
            BlessAwardManager.singleton.ShowRewardAd(todonothing);
        }
    }

    public void cancleRedPacketRain()
    {
        //关闭天降红包
        CancelInvoke("produceRedPacket");
        this.gameObject.SetActive(false);
    }

    private void produceRedPacket()
    {
        GameObject redPacket = Instantiate(redPacketPre);
        redPacket.transform.SetParent(this.transform);
        float randomX = UnityEngine.Random.Range(-250f, 250f);
        redPacket.transform.localPosition = new Vector3(randomX, 667f, 1f);
        redPacket.transform.localScale = new Vector3(1f, 1f, 1f);

        float height = 1334f;
        Sequence sequence = DOTween.Sequence();
        // The target is the start point scaled by 0.01 and shifted down by the 1334 height scaled
        // the same way; x=100 gives (1, 6.67-13.34) = (1, -6.67).
        Vector2 toPosition = new Vector2(redPacket.transform.localPosition.x * 0.01f, redPacket.transform.localPosition.y * 0.01f - height * 0.01f);
        Tweener tweener1 = redPacket.transform.DOMove(toPosition, 5f);

        sequence.Append(tweener1);
        //动画结束后删除红包
        sequence.AppendCallback(() =>
        {
            Destroy(redPacket);
        });
    }

    private void todonothing(bool end)
    {

    }
}
