/*
 * Resets its rotation on start; when clicked, plays the shared button sound and asks GameBg to
 * show the big red packet with 1.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

public class RedPacket : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }
    public void clickRedPacketCallBack()
    {
        Debug.Log("RedPacket clickRedPacketCallBack");
        GameBg.Instance.playBtnClickSound();
        GameBg.Instance.showBigRedPacket(1);
    }
}
