/*
 * Base for every page: it holds the page's root node and tracks whether it is logically shown
 * (m_isShown) and whether a close animation is running (m_isClosing). Show sets the data, puts the
 * node on screen through Active, calls Refresh, and only on a closed-to-open change plays the
 * DOTween pop-in and hides the main page for CloseGameMain. Hide marks the page closed at once,
 * then either tweens it down and hides it in Closed, or calls Closed directly; the main page it
 * hid is shown again at that point. The optional money bar is switched on and off alongside the
 * page.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面基类。一个界面对应 Resources 下的一个 prefab (uiPath)，由 PageMgr 创建、显示、关闭，关闭后实例保留。
/// 子类在无参构造里设 uiPath / topmode / openMode，Awake 里取控件 (先调 base.Awake)，
/// Refresh 里按 m_data 刷新 (每次 ShowPage 都会 Active 再 Refresh)，Hide 时收尾。
/// </summary>
public abstract class UIPage
{
    /// <summary>
    /// 顶部货币栏的 prefab
    /// </summary>
    public const string MoneyGroupPath = "UIPrefab/UIMoneyGroup";
    const float OpenTime = 0.2f;
    const float CloseTime = 0.15f;
    /// <summary>
    /// Scale the pop-in starts from and the close animation shrinks to.
    /// </summary>
    static readonly Vector3 TweenScaleFrom = new Vector3(0.8f, 0.8f, 1f);

    public UIType type;
    public UIMode mode;
    public UICollider collider;
    public string uiPath;
    public UITopMode topmode = UITopMode.None;
    /// <summary>
    /// CloseGameMain: 打开时若主界面 (UIMainMenu) 在显示就把它关掉 (Hide)，本界面关闭时再把它
    /// 原样显示回来 (Active，不 Refresh，不提到最上层); 主界面不是它关的就不管。
    /// </summary>
    public OpenMode openMode = OpenMode.Normal;
    public GameObject gameObject;
    public Transform transform;
    /// <summary>
    /// ShowPage 传入的数据，Refresh 之前设好; 不带数据的 ShowPage 为 null
    /// </summary>
    protected object m_data;
    /// <summary>
    /// topmode 为 AddTop 时挂在界面下的顶部货币栏
    /// </summary>
    protected UIMoneyGroup uiMoneyGroup;

    /// <summary>
    /// Logical open state, separate from the node's active flag; Show uses it to tell a fresh open
    /// from a repeat call on an already open page.
    /// </summary>
    private bool m_isShown;
    private bool m_isClosing;
    /// <summary>
    /// Keeps the money bar's Active/Hide from running twice in a row.
    /// </summary>
    private bool m_moneyGroupOn;
    private bool m_closedGameMain;
    /// <summary>
    /// The running open or close tween, killed before another one starts so their callbacks do not
    /// overlap.
    /// </summary>
    private Tween m_tween;

    protected UIPage(UIType type, UIMode mode, UICollider collider)
    {
        this.type = type;
        this.mode = mode;
        this.collider = collider;
    }

    /// <summary>
    /// 界面节点在且处于显示中 (正在关闭的不算)
    /// </summary>
    public bool isActive
    {
        get { return gameObject != null && gameObject.activeSelf && !m_isClosing; }
    }

    /// <summary>
    /// 界面节点刚创建时调用一次
    /// </summary>
    public virtual void Awake(GameObject go)
    {
        gameObject = go;
        transform = go.transform;
        if (topmode == UITopMode.AddTop)
        {
            GameObject prefab = PageMgr.LoadUI(MoneyGroupPath) as GameObject;
            if (prefab != null)
            {
                // Passing false keeps the bar's prefab layout relative to the page;
                // SetAsLastSibling draws it above the page's own content.
                GameObject bar = UnityEngine.Object.Instantiate(prefab, transform, false);
                bar.name = "UIMoneyGroup(Clone)";
                bar.transform.SetAsLastSibling();
                uiMoneyGroup = bar.GetComponent<UIMoneyGroup>();
            }
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Active()
    {
        // Showing again mid-close kills the close tween so Closed never runs, and restores full
        // scale.
        if (m_isClosing)
        {
            KillTween();
            m_isClosing = false;
            transform.localScale = Vector3.one;
        }
        gameObject.SetActive(true);
        if (uiMoneyGroup != null && !m_moneyGroupOn)
        {
            m_moneyGroupOn = true;
            uiMoneyGroup.gameObject.SetActive(true);
            uiMoneyGroup.Active();
            // 隐藏期间货币栏不收事件，重新显示时刷一遍
            uiMoneyGroup.Refresh();
        }
    }

    /// <summary>
    /// 刷新内容
    /// </summary>
    public virtual void Refresh()
    {
    }

    /// <summary>
    /// 隐藏 (DoTween 的界面缩小后才真正隐藏)
    /// </summary>
    public virtual void Hide()
    {
        if (!isActive)
        {
            return;
        }
        m_isShown = false;
        m_isClosing = true;
        KillTween();
        if (uiMoneyGroup != null && m_moneyGroupOn)
        {
            m_moneyGroupOn = false;
            uiMoneyGroup.Hide();
        }
        if (mode == UIMode.DoTween)
        {
            // While this tween runs isActive is false, so another Hide returns early and Closed
            // deactivates the node when the tween completes.
            m_tween = transform.DOScale(TweenScaleFrom, CloseTime).SetEase(Ease.InBack).OnComplete(Closed);
        }
        else
        {
            Closed();
        }
        if (m_closedGameMain)
        {
            m_closedGameMain = false;
            UIPage main = PageMgr.allPages[PageMgr.GameMainPage];
            if (main != null && !main.isActive)
            {
                main.Active();
                // Marked shown so the main page's next Show counts as a refresh rather than a new
                // open.
                main.m_isShown = true;
            }
        }
    }

    /// <summary>
    /// 打开过程 (DoTween 的弹出) 结束后
    /// </summary>
    protected virtual void onOpened()
    {
    }

    /// <summary>
    /// 关闭过程结束、节点隐藏后
    /// </summary>
    protected virtual void onClosed()
    {
    }

    /// <summary>
    /// 一次 ShowPage: 设数据，Active，Refresh; 从关闭到打开时按 mode 播打开过程并处理 openMode
    /// </summary>
    internal void Show(object data, bool toTop)
    {
        bool opening = !m_isShown;
        if (opening && openMode == OpenMode.CloseGameMain)
        {
            UIPage main = PageMgr.allPages[PageMgr.GameMainPage];
            // Skips itself so the main page with CloseGameMain does not hide itself.
            if (main != null && main != this && main.isActive)
            {
                main.Hide();
                m_closedGameMain = true;
            }
        }
        m_data = data;
        if (toTop)
        {
            transform.SetAsLastSibling();
        }
        Active();
        m_isShown = true;
        Refresh();
        // The open animation is skipped on a repeat Show and when Refresh has already hidden the
        // page.
        if (!opening || !isActive)
        {
            return;
        }
        if (mode == UIMode.DoTween)
        {
            KillTween();
            transform.localScale = TweenScaleFrom;
            m_tween = transform.DOScale(Vector3.one, OpenTime).SetEase(Ease.OutBack).OnComplete(Opened);
        }
        else
        {
            onOpened();
        }
    }

    private void Opened()
    {
        m_tween = null;
        onOpened();
    }

    /// <summary>
    /// Resets scale to one after hiding, so the next Active starts from full size.
    /// </summary>
    private void Closed()
    {
        m_tween = null;
        m_isClosing = false;
        if (gameObject != null)
        {
            gameObject.SetActive(false);
            transform.localScale = Vector3.one;
        }
        onClosed();
    }

    private void KillTween()
    {
        if (m_tween != null)
        {
            m_tween.Kill();
            m_tween = null;
        }
    }

    /// <summary>
    /// 取子节点 path 上的组件，节点不存在返回 null
    /// </summary>
    protected T RegistCompent<T>(string path) where T : Component
    {
        T component = null;
        if (transform != null)
        {
            Transform trans = transform.Find(path);
            if (trans == null)
            {
                Debug.LogWarning(path);
                return component;
            }
            component = trans.GetComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// 给子节点 path 上的按钮加点击: 回调参数是按钮节点名，isPlaySound 时先播 "button" 音效
    /// </summary>
    protected Button RegistBtnAndClick(string path, Action<string> onClick, bool isPlaySound = true)
    {
        Button component = RegistCompent<Button>(path);
        if (component == null)
        {
            return component;
        }
        Transform trans = component.transform;
        // The listener captures the transform, so onClick receives the button node's name at click
        // time.
        component.onClick.AddListener(() =>
        {
            if (isPlaySound)
            {
                SoundMgr.Inst.PlaySound("button");
            }
            onClick(trans.name);
        });
        return component;
    }

    /// <summary>
    /// 子节点 path 上的组件 T，没有就挂上一个
    /// </summary>
    protected T AddCompentInChildren<T>(string path) where T : Component
    {
        Transform trans = transform.Find(path);
        if (trans == null)
        {
            Debug.LogWarning(path);
            return null;
        }
        T component = trans.GetComponent<T>();
        if (component == null)
        {
            component = trans.gameObject.AddComponent<T>();
        }
        return component;
    }

    protected bool isInIponeX()
    {
        return CSUtils.IsIphoneXFamily();
    }
}
