/*
 * Lazily creates the shared root Canvas that all pages sit under and keeps it across scene loads,
 * recreating it if it has been destroyed. CreatePromptText clones a prompt prefab under that root,
 * sets its first Text, and animates it upward before destroying it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所有界面的根: 名为 "UIRoot" 的 Canvas (720x1280，跨场景保留，第一次用到时创建)，
/// 以及飘字提示 CreatePromptText。
/// </summary>
public static class UIRoot
{
    /// <summary>
    /// 画布的参考高度
    /// </summary>
    public const float CanvasH = 1280f;
    const float CanvasW = 720f;
    const float PromptRise = 150f;
    /// <summary>
    /// The prompt rises 150 units over 1.5 seconds with an easing that slows near the top.
    /// </summary>
    const float PromptTime = 1.5f;

    private static Transform _root;

    public static Transform Root
    {
        get
        {
            if (_root == null)
            {
                GameObject go = new GameObject("UIRoot");
                go.AddComponent<Canvas>();
                RectTransform rect = go.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(CanvasW, CanvasH);
                // 覆盖屏幕的画布: 中心在屏幕中央，世界坐标即屏幕像素
                rect.localPosition = new Vector3(CanvasW / 2, CanvasH / 2, 0);
                Object.DontDestroyOnLoad(go);
                _root = go.transform;
            }
            return _root;
        }
    }

    /// <summary>
    /// 在最上层飘一条提示: 由 prefab 复制，写上文字，上浮后自行销毁
    /// </summary>
    public static void CreatePromptText(string prefabPath, string text)
    {
        GameObject prefab = PageMgr.LoadUI(prefabPath) as GameObject;
        if (prefab == null)
        {
            Debug.LogWarning(prefabPath);
            return;
        }
        // worldPositionStays false keeps the prefab's local position, which becomes the starting
        // point of the rise.
        GameObject go = Object.Instantiate(prefab, Root, false);
        go.transform.SetAsLastSibling();
        Text label = go.GetComponentInChildren<Text>();
        if (label != null)
        {
            label.text = text;
        }
        // 提示不挡点击
        foreach (Graphic graphic in go.GetComponentsInChildren<Graphic>())
        {
            graphic.raycastTarget = false;
        }
        Transform trans = go.transform;
        Vector3 startPos = trans.localPosition;
        float rise = 0;
        // Tweens a plain float and adds it to the start position, so the prompt moves relative to
        // where the prefab placed it; the null checks cover the prompt being destroyed before the
        // tween ends.
        DOTween.To(() => rise, x => rise = x, PromptRise, PromptTime).SetEase(Ease.OutSine).OnUpdate(() =>
        {
            if (trans != null)
            {
                trans.localPosition = startPos + Vector3.up * rise;
            }
        }).OnComplete(() =>
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
        });
    }
}
