/*
 * Plays a burst of coin or diamond icons that fly from the page centre to a target point, then
 * closes the page. Awake clones the prefab's one icon until there are IconCount images. Each
 * Refresh reads the target and the money type, kills any running flight, scatters the icons and
 * starts one staggered tween per icon.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飞金币/钻石: 几枚图标从屏幕中央散开，飞到顶栏上的图标处后自行关闭。
/// m_data 为 List&lt;object&gt;: [0] 目标图标的世界坐标 (Vector2)，[1] MoneyType。不挡点击。
/// </summary>
public class UIMoneyEffect : UIPage
{
    const int IconCount = 6;
    const float Scatter = 120f;
    const float FlyTime = 0.6f;
    const float Interval = 0.06f;

    List<Image> m_Icons = new List<Image>();
    List<Tween> m_Tweens = new List<Tween>();

    public UIMoneyEffect() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIMoneyEffect";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        Image icon = RegistCompent<Image>("icon");
        icon.raycastTarget = false;
        m_Icons.Add(icon);
        for (int i = 1; i < IconCount; i++)
        {
            // Clones keep their local layout under the same parent, since worldPositionStays is
            // false.
            m_Icons.Add(Object.Instantiate(icon.gameObject, icon.transform.parent, false).GetComponent<Image>());
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        List<object> data = m_data as List<object>;
        if (data == null || data.Count < 2)
        {
            PageMgr.ClosePage<UIMoneyEffect>();
            return;
        }
        // 调用方会复用这个列表，这里先取出值
        Vector3 target = (Vector2)data[0];
        // Any money type other than Diamond gets the coin sprite.
        string spritePath = (MoneyType)data[1] == MoneyType.Diamond ? "UIAtlas/main/mergegun_diamond" : "UIAtlas/main/mergegun_coin";
        Sprite sprite = Game.ResourceMgr.LoadSprite(spritePath);
        // 连续触发时从头再飞一次
        KillTweens();
        Vector3 center = transform.position;
        for (int i = 0; i < m_Icons.Count; i++)
        {
            Transform trans = m_Icons[i].transform;
            m_Icons[i].sprite = sprite;
            trans.position = center + (Vector3)(Random.insideUnitCircle * Scatter);
            trans.gameObject.SetActive(true);
            // Each icon waits i times Interval: with 6 icons the last starts at 0.3 s and lands at
            // 0.9 s.
            Tween tween = trans.DOMove(target, FlyTime).SetDelay(i * Interval).SetEase(Ease.InQuad);
            if (i == m_Icons.Count - 1)
            {
                // The last icon starts latest, so its landing marks the end of the whole effect.
                tween.OnComplete(() => PageMgr.ClosePage<UIMoneyEffect>());
            }
            else
            {
                tween.OnComplete(() => trans.gameObject.SetActive(false));
            }
            m_Tweens.Add(tween);
        }
    }

    public override void Hide()
    {
        KillTweens();
        base.Hide();
    }

    void KillTweens()
    {
        foreach (Tween tween in m_Tweens)
        {
            tween.Kill();
        }
        m_Tweens.Clear();
        foreach (Image icon in m_Icons)
        {
            icon.gameObject.SetActive(false);
        }
    }
}
