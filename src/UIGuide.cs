/*
 * Tutorial popup driven by Global.gPlayerData.guideStep. Each Refresh reads the step's GuideData
 * from GuideMgr, shows either the forced overlay with its text or an optional dialog bubble, and
 * starts a finger animation. Steps up to 3 bob the finger over a fixed position; from step 4 the
 * page works on GameObjects passed in m_data, which it moves under otherPar and puts back under
 * their saved parents when it hides. The finger tweens live in four fields, and
 * KillMergeGuideTweens stops them all when a step's animation starts and on Hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGuide : UIPage {
    /// <summary>
    /// Static flag set true by Refresh and false by Hide, readable without a page instance.
    /// </summary>
    public static bool isOnShow = false;
    Image bgImg;

    Image fingerImg;

    Image fingerImg2;

    Image imgDlgBg;
    Text textDesc;

    Text mergeTxt;

    Transform otherPar;
    /// <summary>
    /// Parents of the objects in _objList, saved by index so EndLastGuide can return each object to
    /// its own parent.
    /// </summary>
    List<Transform> listParent;

    List<GameObject> _objList;

    /// <summary>
    /// Looping finger tween for steps up to 3 and for steps 5 and 8; the other three fields hold
    /// the fade-in, move and fade-out stages of the loop used at steps 4, 6 and 7.
    /// </summary>
    Tween curTween;
    Tween _curMoveTween;
    Tween _curFadeInTween;
    Tween _curFadeOutTween;
    public UIGuide() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None) {
        uiPath = "UIPrefab/UIGuide";
    }

    #region  声明周期

    public override void Awake(GameObject go) {
        base.Awake(go);
        bgImg = RegistCompent<Image>("bgImg");
        fingerImg = RegistCompent<Image>("img_finger");
        fingerImg2 = RegistCompent<Image>("img_finger2");
        imgDlgBg = RegistCompent<Image>("imgTxtBg");
        textDesc = RegistCompent<Text>("imgTxtBg/Text");
        mergeTxt = RegistCompent<Text>("mergeTxt");

        otherPar = this.transform.Find("otherPar");
    }

    public override void Refresh() {
        base.Refresh();
        isOnShow = true;
        if (m_data != null) {
            // The "as" cast gives null for anything that is not a List<GameObject>, and
            // processObjList then does nothing.
            _objList = m_data as List<GameObject>;
            processObjList(_objList);
        }
        // The mask and finger are set up even when no objects were passed.
        maskRefresh();
    }

    public override void Active() {
        base.Active();
    }

    public override void Hide() {
        base.Hide();
        // From step 4 the guide may have reparented objects, and they are put back under their saved
        // parents when it hides; the finger loops stop, and the next Refresh starts them again.
        if (Global.gPlayerData.guideStep >= 4 && _objList != null) {
            EndLastGuide();
        }
        KillMergeGuideTweens();
        isOnShow = false;

    }
    #endregion

    void processObjList(List<GameObject> objList = null) {
        if (objList == null || objList.Count == 0) {
            return;
        }
        // Each parent is saved before its object is moved, so listParent[i] always matches
        // objList[i].
        listParent = new List<Transform>();
        for (int i = 0; i < objList.Count; i++) {
            listParent.Add(objList[i].transform.parent);
            // SetParent with one argument keeps the object's world position, so it stays where it
            // was on screen while now sitting under otherPar.
            objList[i].transform.SetParent(otherPar);
        }
    }

    void EndLastGuide() {
        for (int i = 0; i < _objList.Count; i++) {
            _objList[i].transform.SetParent(listParent[i]);
        }
        // Clearing _objList means a later Hide skips the restore.
        _objList = null;
    }

    void maskRefresh() {
        string sceneName = SceneMgr.Inst.CurAcitveSceneName;
        // In the scene named "editorScene" no guide content is shown.
        if ("editorScene" == sceneName) {
            return;
        }
        // Any exception while reading or applying the step's data, including a null GuideData,
        // sets guideStep to 10000.
        try {
            GuideData data = GuideMgr.Inst.getGuideData(Global.gPlayerData.guideStep);

            // Forced steps show the background and mergeTxt and hide the bubble; other steps hide
            // both and show the bubble only for non-empty text, placed at data.worldPos.
            bgImg.gameObject.SetActive(data.isForce);
            mergeTxt.gameObject.SetActive(data.isForce);
            imgDlgBg.gameObject.SetActive(!data.isForce);
            if (data.isForce) {
                //有强制文字
                mergeTxt.text = data.text;
            }
            else {
                if (data.text != string.Empty) {
                    textDesc.text = data.text;
                    imgDlgBg.rectTransform.anchoredPosition = data.worldPos;
                }
                imgDlgBg.gameObject.SetActive(data.text != string.Empty);
            }
            fingerAction(data);
        }
        catch {
            Global.gPlayerData.guideStep = 10000;
        }
    }
    /// <summary>
    /// 指示手出现并执行动作
    /// </summary>
    void fingerAction(GuideData data) {

        int guideStep = Global.gPlayerData.guideStep;
        // Example: guideStep 2 bobs the finger over a fixed point from the data; guideStep 6 goes
        // to the merge animations, which rely on _objList.
        if (guideStep <= 3) {
            idiomFingerAction(data);
            return;
        }
        mergeFingerAction();


    }


    void idiomFingerAction(GuideData data) {
        KillMergeGuideTweens();
        // The finger is placed at fingerEndWorldPos and that becomes the end point; the start is
        // data.distance above it, so with a distance of 100 the finger slides down 100 units over
        // data.speed seconds and Restart jumps it back to the top each pass.
        fingerImg.rectTransform.anchoredPosition = data.fingerEndWorldPos;
        Vector2 endPos = fingerImg.rectTransform.anchoredPosition;
        Vector2 startPos = new Vector2(endPos.x, endPos.y + data.distance);
        curTween = DOTween.To(() => startPos, x => startPos = x, endPos, data.speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnUpdate(() => {
            fingerImg.rectTransform.anchoredPosition = startPos;
        });
    }


    /// <summary>
    /// 合并动画
    /// </summary>
    void mergeFingerAction() {
        List<GameObject> objList = _objList;
        int guideStep = Global.gPlayerData.guideStep;
        // Steps 4, 6 and 7 drag between the first two passed objects, so at least two are needed;
        // steps 5 and 8 bob over the first one; any other step starts no finger animation here.
        if(guideStep == 4 || guideStep == 6 || guideStep == 7) {
            loopFingerGuide(objList[0], objList[1]);
        }
        else if (guideStep == 5) {
            KillMergeGuideTweens();
            fingerImg.color = Color.white;
            // Rotating 180 degrees about x flips the finger upside down; it starts 250 units above
            // the object and yoyos 80 units down over 1 s, between y+250 and y+170.
            fingerImg.rectTransform.localEulerAngles = new Vector3(180, 0, 0);

            fingerImg.transform.position = objList[0].transform.position;
            Vector2 endPos = fingerImg.rectTransform.anchoredPosition;
            endPos.y += 250;
            fingerImg.rectTransform.anchoredPosition = endPos;
            curTween = DOTween.To(() => endPos, x => endPos = x, new Vector2(endPos.x, endPos.y - 80), 1).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo).OnUpdate(() => {
                fingerImg.rectTransform.anchoredPosition = endPos;
            });
        }
        else if (guideStep == 8) {
            KillMergeGuideTweens();
            fingerImg.color = Color.white;
            // The unrotated finger starts 200 units below the object and yoyos 80 units up over 1
            // s, between y-200 and y-120.
            fingerImg.rectTransform.localEulerAngles = new Vector3(0, 0, 0);

            fingerImg.transform.position = objList[0].transform.position;
            Vector2 endPos = fingerImg.rectTransform.anchoredPosition;
            endPos.y -= 200;
            fingerImg.rectTransform.anchoredPosition = endPos;
            curTween = DOTween.To(() => endPos, x => endPos = x, new Vector2(endPos.x, endPos.y + 80), 1).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo).OnUpdate(() => {
                fingerImg.rectTransform.anchoredPosition = endPos;
            });
        }
    }

    /// <summary>
    /// 手指移动动画
    /// </summary>
    /// <param name="fromItem">原始item</param>
    /// <param name="toItem">目标item</param>
    void fingerMove(GameObject fromItem, GameObject toItem, Action cb = null) {
        if (_curMoveTween != null) {
            _curMoveTween.Kill();
        }

        // The finger is placed on each item in turn only to read both positions in its anchored
        // space; the tween then carries it from fromItem to toItem in 1 s.
        fingerImg.transform.position = toItem.transform.position;
        Vector2 endPos = fingerImg.rectTransform.anchoredPosition;

        fingerImg.transform.position = fromItem.transform.position;
        Vector2 startPos = fingerImg.rectTransform.anchoredPosition;
        _curMoveTween = DOTween.To(() => startPos, x => startPos = x, endPos, 1);
        fingerImg.color = Color.white;
        _curMoveTween.SetEase(Ease.OutSine).OnUpdate(() => {
            fingerImg.rectTransform.anchoredPosition = startPos;
        }).OnComplete(()=> {
            if(cb != null) {
                cb();
            }
        });
    }

    /// <summary>
    /// 手指渐显渐隐
    /// </summary>
    void fingerFadeIn(GameObject item, Action cb = null) {
        if (_curFadeInTween != null) {
            _curFadeInTween.Kill();
        }
        // The finger is moved onto the item first, so the fade-in appears in place there.
        fingerImg.transform.position = item.transform.position;
        Color endColor = Color.white;
        Color startColor = new Color(1, 1, 1, 0);
        // Animates alpha from 0 to 1 over 0.3 s.
        _curFadeInTween = DOTween.To(() => startColor, x => startColor = x, endColor, 0.3f).SetEase(Ease.InSine).OnUpdate(() => {
            fingerImg.color = startColor;
        }).OnComplete(()=> {
            if (cb != null) {
                cb();
            }
        });
    }

    /// <summary>
    /// Fades the finger from opaque to transparent over 0.5 s wherever it stands, then calls cb.
    /// </summary>
    void fingerFadeOut(Action cb = null) {
        if (_curFadeOutTween != null) {
            _curFadeOutTween.Kill();
        }
        Color endColor = new Color(1, 1, 1, 0);
        Color startColor = Color.white;
        _curFadeOutTween = DOTween.To(() => startColor, x => startColor = x, endColor, 0.5f).SetEase(Ease.InSine).OnUpdate(() => {
            fingerImg.color = startColor;
        }).OnComplete(()=> {
            if(cb != null) {
                cb();
            }
        });
    }

    /// <summary>
    /// One cycle is fade in at fromItem (0.3 s), move to toItem (1 s) and fade out (0.5 s), about
    /// 1.8 s, after which the last callback starts the next cycle; the chain runs until its pending
    /// tween is killed.
    /// </summary>
    void loopFingerGuide(GameObject fromItem, GameObject toItem) {
        KillMergeGuideTweens();
        fingerImg.rectTransform.localEulerAngles = new Vector3(0, 0, 0);
        fingerFadeIn(fromItem,()=> {
            fingerMove(fromItem, toItem, () => {
                fingerFadeOut(() => {
                    loopFingerGuide(fromItem, toItem);
                });
            });
        });
    }

    /// <summary>
    /// Killing the tweens also drops their OnComplete callbacks, which is what breaks the
    /// loopFingerGuide chain; the endless finger loop of curTween stops too.
    /// </summary>
    private void KillMergeGuideTweens() {
        if (curTween != null) {
            curTween.Kill();
            // Each field is nulled after its kill so later checks see no active tween.
            curTween = null;
        }
        if (_curFadeInTween != null) {
            _curFadeInTween.Kill();
            _curFadeInTween = null;
        }
        if (_curFadeOutTween != null) {
            _curFadeOutTween.Kill();
            _curFadeOutTween = null;
        }
        if (_curMoveTween != null) {
            _curMoveTween.Kill();
            _curMoveTween = null;
        }
    }
}
