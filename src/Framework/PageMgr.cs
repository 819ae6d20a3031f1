using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理: 按类名保存每个界面的唯一实例。ShowPage 是同步的: 第一次显示时加载 uiPath、
/// 在 UIRoot 下实例化并 Awake，之后每次显示都 Active 再 Refresh，并放到最上层。
/// ClosePage 隐藏界面 (Hide)，实例保留; 关闭未显示的界面不做事。
/// </summary>
public static class PageMgr
{
    /// <summary>
    /// 按类名存的界面表: 没有的名字，或界面节点已被销毁 (如切换测试环境后)，取到 null
    /// </summary>
    public class PageDict : Dictionary<string, UIPage>
    {
        public new UIPage this[string key]
        {
            get
            {
                UIPage page;
                TryGetValue(key, out page);
                return page != null && page.gameObject != null ? page : null;
            }
            set { base[key] = value; }
        }
    }

    /// <summary>
    /// 主界面的类名 (OpenMode.CloseGameMain 关掉和恢复的界面)
    /// </summary>
    public const string GameMainPage = "UIMainMenu";

    /// <summary>
    /// 同步加载界面 prefab，由 UIBind.Bind 设置
    /// </summary>
    public static Func<string, UnityEngine.Object> delegateSyncLoadUI;

    public static readonly PageDict allPages = new PageDict();

    public static void ShowPage<T>() where T : UIPage, new()
    {
        ShowPage<T>(null);
    }

    public static void ShowPage<T>(object pageData) where T : UIPage, new()
    {
        string name = typeof(T).Name;
        UIPage page = allPages[name];
        // 新建的节点已在最上层; Awake 里打开的界面留在它上面
        bool created = page == null;
        // 第一次显示，或界面节点已被销毁: 新建实例和节点
        if (created)
        {
            page = new T();
            GameObject prefab = LoadUI(page.uiPath) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("PageMgr: 找不到界面 " + page.uiPath);
                return;
            }
            allPages[name] = page;
            GameObject go = UnityEngine.Object.Instantiate(prefab, UIRoot.Root, false);
            go.SetActive(true);
            page.Awake(go);
        }
        page.Show(pageData, !created);
    }

    public static void ClosePage<T>() where T : UIPage
    {
        UIPage page = allPages[typeof(T).Name];
        if (page != null && page.isActive)
        {
            page.Hide();
        }
    }

    /// <summary>
    /// 界面实例，没创建过为 null
    /// </summary>
    public static T GetPage<T>() where T : UIPage
    {
        return allPages[typeof(T).Name] as T;
    }

    public static bool isPageVisible<T>() where T : UIPage
    {
        UIPage page = allPages[typeof(T).Name];
        return page != null && page.isActive;
    }

    /// <summary>
    /// 经 delegateSyncLoadUI 同步加载 (没绑定时先 UIBind.Bind)
    /// </summary>
    internal static UnityEngine.Object LoadUI(string path)
    {
        if (delegateSyncLoadUI == null)
        {
            UIBind.Bind();
        }
        return delegateSyncLoadUI(path);
    }
}
