/*
 * Drives dragging and merging of gun items on a board. The constructor hides the dragged rect,
 * which becomes the drag image, and clones it twice for the level-up animation; all three go into
 * the static AllListGame. OnBeginDrag shows the drag image at the pointer and highlights matching
 * guns. OnDrag moves it and reports whether the pointer is over a Dustbin-tagged object. OnEndDrag
 * chooses between the delete dialog, a merge, a swap or a destroy, and reports the outcome through
 * the DragEndCallBack. PlayLevelUpAni slides the two clones apart and back with chained tweens
 * that share tweenNumber and orgTarPos with TweenUpdateCallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class GunItemDrag
{
    /// <summary>
    /// Holds the drag image and its two clones from the most recently constructed instance; each
    /// construction replaces the list.
    /// </summary>
    public static List<GameObject> AllListGame = null;

    GameObject gameObject = null;
    Image _img = null;
    Image _img2 = null;
    Image _img3 = null;
    RectTransform rectTrans = null;
    MergeGunMgr.GetGunItemByGameObject _getItemFuns;
    MergeGunMgr.DragEndCallBack        _cb;

    /// <summary>
    /// These are the gun items checked for highlighting at drag start and for overlap at drag end.
    /// </summary>
    List<GunItem> gunallItem = null;

    DG.Tweening.Core.TweenerCore<float,float, FloatOptions> tweenOut;
    DG.Tweening.Core.TweenerCore<float, float, FloatOptions> tweenIn;
    /// <summary>
    /// This offset is shared by both tweens and TweenUpdateCallback; it runs from 0 up to 150 and
    /// back down to 0.
    /// </summary>
    float tweenNumber = 0f;

    readonly float IntervalTime = 3f;
    /// <summary>
    /// The base position for the animation clones, which sits 30 units below the target gun.
    /// </summary>
    Vector2 orgTarPos = Vector2.zero;

    List<RaycastResult> results = new List<RaycastResult>();
    /// <summary>
    /// OnEndDrag collects the items under the dropped image here in gunallItem order; only the
    /// first one is used for a swap or a destroy.
    /// </summary>
    List<GunItem> OverlapsItems = new List<GunItem>();

    public GunItemDrag(RectTransform trans, MergeGunMgr.GetGunItemByGameObject funs, MergeGunMgr.DragEndCallBack dragendcb, List<GunItem> _list)
    {
        rectTrans = trans;
        gameObject = trans.gameObject;
        _img = gameObject.GetComponent<Image>();
        // Each clone takes the original's parent and scale with its rotation reset, so it can
        // stand in for the gun image during the animation.
        GameObject tgo = GameObject.Instantiate(trans.gameObject);
        tgo.transform.parent = trans.parent;
        tgo.transform.localScale = _img.transform.localScale;
        tgo.transform.rotation = Quaternion.identity;
        _img2 = tgo.GetComponent<Image>();

        GameObject tgo2 = GameObject.Instantiate(trans.gameObject);
        tgo2.transform.parent = trans.parent;
        tgo2.transform.localScale = _img.transform.localScale;
        tgo2.transform.rotation = Quaternion.identity;
        _img3 = tgo2.GetComponent<Image>();

        gunallItem = _list;
        _getItemFuns = funs;
        _cb = dragendcb;
        // The drag image stays hidden until OnBeginDrag shows it.
        gameObject.SetActive(false);

        List<GameObject> tlist = new List<GameObject>();
        tlist.Add(_img.gameObject);
        tlist.Add(_img2.gameObject);
        tlist.Add(_img3.gameObject);
        AllListGame = tlist;
    }

    Sprite loadGunSprite(Config.gunCell cell)
    {
        // This finds the config id whose value is this cell and pads it to two digits, so id "7"
        // gives "UIAtlas/man/07"; a key that is not an integer makes int.Parse throw.
        string key = CSUtils.getFirstIdWithValue(Config.gunConfig.getInstace().AllData, cell);
        string spriteName = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(key));
        return Game.ResourceMgr.LoadSprite(spriteName);
    }

    public void OnBeginDrag(GunItem curDragItem, Vector3 pos)
    {
        _img.gameObject.SetActive(true);
        _img.rectTransform.position = pos;

        _img.sprite = loadGunSprite(Config.gunConfig.getInstace().getCell(curDragItem.GunId));
        GameEvents.uiEvent.BeginDragGun.Invoke();

        //需要高亮
        int curGunId = curDragItem.GunId;
        for (int i = 0; i < gunallItem.Count; i++)
        {
            // The dragged item itself and items in box state are excluded, so only other guns
            // sharing its GunId light up.
            if (gunallItem[i] != curDragItem && gunallItem[i].GunId == curGunId && gunallItem[i].IsBOXState == false)
                gunallItem[i].ChangeToShowy(true);
        }
    }

    public void OnDrag(GunItem curDragItem, PointerEventData eventData)
    {
        SetDraggedPosition(eventData);

        // Each call uses a fresh list, unlike OnEndDrag, which reuses results.
        List<RaycastResult>  rallResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, rallResults);
        // When the raycast hits nothing, no DragOnDustbin event fires, so listeners keep the last
        // reported state.
        if (rallResults.Count > 0)
        {
            for (int i = 0; i < rallResults.Count; i++)
            {
                // The first Dustbin hit reports true and returns; if no hit is tagged Dustbin,
                // false is reported once.
                if (rallResults[i].gameObject.tag.Equals("Dustbin"))
                {
                    GameEvents.uiEvent.DragOnDustbin.Invoke(true);
                    return;
                }
            }
            GameEvents.uiEvent.DragOnDustbin.Invoke(false);
        }
    }

    public void OnEndDrag_old(GunItem curDragItem, PointerEventData eventData)
    {
        if (curDragItem.GunId == 0)
        {
            Debug.LogError("curDragItem.GunId == 0");
        }
        SetDraggedPosition(eventData);
        gameObject.SetActive(false);

        EventSystem.current.RaycastAll(eventData, results);
        if (results.Count > 0)
        {
            for (int i = 0; i < gunallItem.Count; i++)
            {
                gunallItem[i].ChangeToShowy(false);
            }

            bool isDestoryOk = false;
            for (int i = 0; i < results.Count; i++)
            {
                if (results[i].gameObject.CompareTag("Dustbin"))
                {
                    Logger.LogWarp.Log("Dustbin");
                    GameEvents.uiEvent.DragOnDustbin.Invoke(false);

                    PageMgr.ShowPage<UIDelectGun>();
                    UIDelectGun page = PageMgr.allPages[typeof(UIDelectGun).Name] as UIDelectGun;
                    if (page != null)
                    {
                        page.InitUI(curDragItem);
                    }
                    isDestoryOk = true;
                    break;
                }
            }
            if (isDestoryOk)
                return;
        }

        bool isOk = false;
        for (int i = 0; i < gunallItem.Count; i++)
        {
            if (!isOk && curDragItem != gunallItem[i] && gunallItem[i].IsBOXState == false && gunallItem[i].IsHitCurItemRectOverlaps(_img.rectTransform))
            {
                var tempItem = _getItemFuns(gunallItem[i].gameObject);
                var state = tempItem.OnDragEndHit(curDragItem);
                _cb((int)state);
                GameEvents.uiEvent.EndDragGun.Invoke();
                isOk = true;
            }
            gunallItem[i].ChangeToShowy(false);
        }
        if (isOk)
            return;
        GameEvents.uiEvent.EndDragGun.Invoke();
    }

    public void OnEndDrag(GunItem curDragItem, PointerEventData eventData)
    {
        // A zero id is logged, but the drop is still processed.
        if (curDragItem.GunId == 0)
        {
            Debug.LogError("curDragItem.GunId == 0");
        }

        SetDraggedPosition(eventData);
        // Hiding the drag image leaves its RectTransform at the drop point, where the overlap test
        // below still reads it.
        gameObject.SetActive(false);

        // While a guide is showing, the dustbin check is skipped, and so is the swap-or-destroy
        // branch further down, so only a merge can happen.
        if (UIGuide.isOnShow == false)
        {
            EventSystem.current.RaycastAll(eventData, results);
            if (results.Count > 0)
            {
                for (int i = 0; i < gunallItem.Count; i++)
                {
                    gunallItem[i].ChangeToShowy(false);
                }

                bool isDestoryOk = false;
                for (int i = 0; i < results.Count; i++)
                {
                    // The first Dustbin hit opens UIDelectGun for the dragged gun and ends the
                    // drop there, without raising EndDragGun.
                    if (results[i].gameObject.CompareTag("Dustbin"))
                    {
                        Logger.LogWarp.Log("Dustbin");
                        GameEvents.uiEvent.DragOnDustbin.Invoke(false);

                        PageMgr.ShowPage<UIDelectGun>();
                        UIDelectGun page = PageMgr.allPages[typeof(UIDelectGun).Name] as UIDelectGun;
                        if (page != null)
                        {
                            page.InitUI(curDragItem);
                        }
                        isDestoryOk = true;
                        break;
                    }
                }
                if (isDestoryOk)
                    return;
            }
        }

        OverlapsItems.Clear();
        for (int i = 0; i < gunallItem.Count; i++)
        {
            gunallItem[i].ChangeToShowy(false);
            // The overlap test uses the same exclusions as the highlight: not the dragged item and
            // not in box state.
            if (curDragItem != gunallItem[i] && gunallItem[i].IsBOXState == false && gunallItem[i].IsHitCurItemRectOverlaps(_img.rectTransform))
            {
                Debug.Log(i + " " + _img.name);
                var tempItem = _getItemFuns.Invoke(gunallItem[i].gameObject);

                //先提取可以覆盖的枪，再逐个判断是否可合并升级
                OverlapsItems.Add(tempItem);
            }
        }

        // With nothing under the drop point, only EndDragGun is raised and the callback is not
        // called.
        if (OverlapsItems.Count <= 0)
        {
            GameEvents.uiEvent.EndDragGun.Invoke();
        }
        else
        {
            bool isLevelUp = false;
            // Each overlapped item is tried in order; the first one that levels up reports DELETE
            // and stops the search.
            for (int i = 0; i < OverlapsItems.Count; i++)
            {
                isLevelUp = OverlapsItems[i].OnDragEndHit_TryLevelUp(curDragItem);
                if (isLevelUp)
                {
                    _cb((int)DragEndState.DELETE);
                    GameEvents.uiEvent.EndDragGun.Invoke();
                    return;
                }
            }

            if (UIGuide.isOnShow == false && isLevelUp == false)
            {
                //非合并升级情况下，尝试切换两个枪的位置
                var switchPosFlag = OverlapsItems[0].OnDragEndHit_TrySwitchPos(curDragItem);
                if (switchPosFlag)
                {
                    _cb((int)DragEndState.LOCATION);
                }
                else
                {
                    //都为空的情况下，按删除逻辑处理
                    var deleteFlag = OverlapsItems[0].OnDragEndHit_TryDestroy(curDragItem);
                    // If neither a swap nor a destroy succeeds, the callback is not called, but
                    // EndDragGun is still raised.
                    if (deleteFlag)
                        _cb((int)DragEndState.Max);
                }

                GameEvents.uiEvent.EndDragGun.Invoke();
            }
        }
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        Vector3 globalMousePos;
        // This converts the screen point to a world point on rectTrans's plane through the press
        // camera; if the conversion fails, the position stays unchanged.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rectTrans.position = globalMousePos;
        }
    }

    public void PlayLevelUpAni(GunItem item, int gunid, RectTransform pos, System.Action<int> cb)
    {
        SoundMgr.Inst.PlaySound("merge_gun");

        Config.gunCell cell = Config.gunConfig.getInstace().getCell(gunid);

        orgTarPos.x = pos.localPosition.x;
        // A target at local (100, 40) gives a base of (100, 10).
        orgTarPos.y = pos.localPosition.y - 30f;
        // Reparenting the clones under the target's parent makes their localPosition use the
        // target's space.
        _img2.transform.SetParent(pos.parent);
        _img3.transform.SetParent(pos.parent);
        _img2.rectTransform.localPosition = orgTarPos;
        _img2.rectTransform.localEulerAngles = Vector3.up;
        // Setting overrideSprite shows the merged gun's sprite without replacing each clone's own
        // sprite.
        _img2.overrideSprite = loadGunSprite(cell);
        _img3.rectTransform.localPosition = orgTarPos;
        _img3.rectTransform.localEulerAngles = Vector3.up;
        _img3.overrideSprite = loadGunSprite(cell);

        _img2.gameObject.SetActive(true);
        _img3.gameObject.SetActive(true);

        tweenNumber = 0f;
        // The offset rises from 0 to 150 over 0.12 s, and each update moves the clones apart.
        tweenOut = DOTween.To(() => { return tweenNumber; }, x => tweenNumber = x, 150f, 0.12f);
        tweenOut.SetEase(Ease.OutSine);
        tweenOut.OnUpdate(() => { TweenUpdateCallback(); });
        tweenOut.OnComplete(() => {
            //这里播合成动画
            Game.PlayEffect.PlayGameEffect(ObjType.gun_compose, new Vector3(0, 50f, 0), Vector3.forward, item.gameObject, 2f);

            // Resetting to 150 makes the return tween start from the peak, so the clones close
            // back to the base over 0.12 s before cb(1) runs.
            tweenNumber = 150f;
            tweenIn = DOTween.To(() => { return tweenNumber; }, x => tweenNumber = x, 0, 0.12f);
            tweenIn.SetEase(Ease.InSine);
            tweenIn.OnUpdate(() => { TweenUpdateCallback(); });
            tweenIn.OnComplete(() => {
                GameEvents.uiEvent.CombinationGun.Invoke();
                _img2.gameObject.SetActive(false);
                _img3.gameObject.SetActive(false);
                //播放完毕，继续下一个升级
                cb(1);
            });
        });
    }

    private void TweenUpdateCallback()
    {
        // The first clone sits at base.x minus the offset and the second at base.x plus it; with
        // base x 100 and offset 150 they are at -50 and 250, and y stays at the base.
        var clonePos = orgTarPos;
        clonePos.x -= tweenNumber;
        _img2.rectTransform.localPosition = clonePos;

        clonePos.x += 2 * tweenNumber;
        _img3.rectTransform.localPosition = clonePos;
    }
}
