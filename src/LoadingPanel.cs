/*
 * Shows a first-launch login panel and handles all of its buttons. Start hides the panel unless
 * DataManager reports a first open of the game. The login buttons close the panel and record that
 * open, but only while the agreement toggle is set. When the toggle is off, a notice is spawned
 * under loginBg, moved up and faded by a DOTween sequence, and then destroyed.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Drawing;
using Color = UnityEngine.Color;
using Rect = UnityEngine.Rect;
using Random = UnityEngine.Random;

public class LoadingPanel : MonoBehaviour {

    /// <summary>
    /// Values are compared as ints with the pType that the buttons pass, so this order must match
    /// those integers: WECHAT is 0 and PRIVACY is 4.
    /// </summary>
    public enum LoadingType {
        WECHAT,
        VISITOR,
        CHOOSE,
        USERPROTOCOL,
        PRIVACY
    }

    [SerializeField]
    private Button chooseBtn;
    [SerializeField]
    private GameObject noticePre;
    [SerializeField]
    private GameObject loginBg;
    /// <summary>
    /// Starts true, so the login buttons work until the toggle has been pressed once.
    /// </summary>
    private bool choosed = true;

    void Start() {
        initLogin ();
    }

    void Update() {

    }

    private void initLogin() {
        // A true result keeps the panel visible; otherwise it is hidden before any button can be
        // used.
        bool data = DataManager.singleton.getFirstOpenGame ();
        if (data) {
            gameObject.SetActive (true);
        } else {
            gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Picks a branch by pType; a value outside the enum does nothing.
    /// </summary>
    public void clickBtnCallBack(int pType) {
        if (pType == (int)LoadingType.WECHAT) {
            if(choosed){
            	gameObject.SetActive (false);
            	DataManager.singleton.setFirstOpenGame ();
            }else{
                GameObject noticeObj = Instantiate (noticePre);
                noticeObj.transform.SetParent (loginBg.transform);
                Text noticeText = noticeObj.transform.GetComponent<Text> ();
                noticeText.text = "请先阅读并同意隐私政策和用户协议";
                noticeText.color = Color.red;
                noticeText.fontSize = 36;
                // SetParent keeps the world transform by default, so the scale is reset to 1
                // afterwards.
                noticeObj.transform.localScale = new Vector3 (1f, 1f, 1f);
                // Sets world x to 0 and y below centre in proportion to loginBg height; a height
                // of 1000 gives y = -1.55.
                noticeText.transform.position = new Vector2 (0f, -loginBg.GetComponent<RectTransform> ().rect.height * 0.155f * 0.01f);

                // Rises 1.9 units over 1.5 s, fades over another 1.5 s, then destroys itself, so
                // every blocked press adds its own notice.
                Sequence mySequence = DOTween.Sequence ();
                mySequence.Append(noticeText.transform.DOMove(new Vector2(noticeText.transform.position.x, noticeText.transform.position.y + 1.9f), 1.5f)).
                            Append(noticeText.DOFade(0.0f, 1.5f)).
                            AppendCallback(()=>{Destroy(noticeObj);});
            }
        } else if (pType == (int)LoadingType.VISITOR) {
            
            if(choosed){
                gameObject.SetActive (false);
                DataManager.singleton.setFirstOpenGame ();
                // Unlike WECHAT, this path also asks GameBg to show the big red packet with
                // argument 0.
                GameBg.Instance.showBigRedPacket (0);
            }else{
                GameObject noticeObj = Instantiate (noticePre);
                noticeObj.transform.SetParent (loginBg.transform);
                Text noticeText = noticeObj.transform.GetComponent<Text> ();
                noticeText.text = "请先阅读并同意隐私政策和用户协议";
                noticeText.color = Color.red;
                noticeText.fontSize = 36;
                noticeObj.transform.localScale = new Vector3 (1f, 1f, 1f);
                noticeText.transform.position = new Vector2 (0f, -loginBg.GetComponent<RectTransform> ().rect.height * 0.155f * 0.01f);

                Sequence mySequence = DOTween.Sequence ();
                mySequence.Append(noticeText.transform.DOMove(new Vector2(noticeText.transform.position.x, noticeText.transform.position.y + 1.9f), 1.5f)).
                            Append(noticeText.DOFade(0.0f, 1.5f)).
                            AppendCallback(()=>{Destroy(noticeObj);});
            }
        } else if (pType == (int)LoadingType.CHOOSE) {
            if(choosed){
                // Unchecking shows radiobox1 and blocks both login buttons; pressing again shows
                // radiobox2 and unblocks them.
                choosed = false;
                Sprite chooseImage = Resources.Load ("game/radiobox1", typeof(Sprite)) as Sprite;
                chooseBtn.image.sprite = chooseImage;
            }else{
                choosed = true;
                Sprite chooseImage = Resources.Load ("game/radiobox2", typeof(Sprite)) as Sprite;
                chooseBtn.image.sprite = chooseImage;
            }     
        } else if (pType == (int)LoadingType.USERPROTOCOL) {
            Debug.Log("LoadingPanel USERPROTOCOL");
            Application.OpenURL("http://www.game-site.example/game/termsofuse");
        } else if (pType == (int)LoadingType.PRIVACY) {
            Debug.Log("LoadingPanel PRIVACY");
            Application.OpenURL("http://www.game-site.example/game/privacyPolicy");
        }
    }
}
