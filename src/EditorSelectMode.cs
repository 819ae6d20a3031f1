/*
 * Editor start page with two buttons, one opening the template manager and one the stage manager.
 * Building the page initializes LayoutTplUtil and RandLayoutUtil before either manager can be
 * opened from here.
 */
using UnityEngine;
using UnityEngine.UI;

using Common;

using Logger;
using DG.Tweening;

public class EditorSelectMode : UIPage
{
	public EditorSelectMode() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
	{ 
        uiPath = "UIPrefab/StageEditor/EditorSelectMode";
	}
	
	public override void Awake(GameObject go)
	{
		base.Awake(go);

        // Buttons are wired first, then both layout utilities are initialized, once per page
        // construction.
        registerCompents();
        LayoutTplUtil.init();
        RandLayoutUtil.init();
	}

    private void registerCompents()
    {
        RegistBtnAndClick("btn_tpl", onBtnTplManager);
        RegistBtnAndClick("btn_stage", onBtnStageManager);
    }

	public override void Refresh()
	{
        base.Refresh();
	}
	/// <summary>
	/// 显示激活的时候
	/// </summary>
	public override void Active()
	{
		base.Active();
    }

	/// <summary>
	/// 隐藏
	/// </summary>
	public override void Hide()
	{
		base.Hide ();
	}

	private void onBtnTplManager(string btnName)
	{
        PageMgr.ShowPage<EditorTplManager>();
    }

    private void onBtnStageManager(string btnName)
    {
        PageMgr.ShowPage<EditorStageManager>();
    }
}
