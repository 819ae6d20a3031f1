using UnityEngine;
using UnityEngine.UI;

using Common;

using Logger;
using DG.Tweening;

/// <summary>
/// Page that lists stages and opens the main editor in Stage mode.
/// </summary>
public class EditorStageManager : UIPage
{
    private GameObject m_scrollView;
    private VerticalScrollMove _layoutList;
    
	public EditorStageManager() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
	{ 
        uiPath = "UIPrefab/StageEditor/EditorStageManager";
	}
	
	public override void Awake(GameObject go)
	{
		base.Awake(go);

        registerCompents();
	}

    private void registerCompents()
    {
        RegistBtnAndClick("bgframe/btn_close", onBtnClose);
        RegistBtnAndClick("bgframe/btnAdd", onBtnAddStage);
        RegistBtnAndClick("bgframe/btnDelete", onBtnDeleteStage);
        RegistBtnAndClick("bgframe/btnEdit", onBtnEditStage);
        _layoutList = RegistCompent<VerticalScrollMove>("bgframe/previewBg/scrollview");
        m_scrollView = _layoutList.gameObject;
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
    

    private void clickStagePreviewLayout(EditorPreviewItem item)
    {

    }

	private void onBtnClose(string btnName)
	{
        PageMgr.ClosePage<EditorStageManager>();
    }

	private void onBtnAddStage(string btnName)
	{
    }

	private void onBtnDeleteStage(string btnName)
	{
    }

	/// <summary>
	/// Closes this page before showing the main editor, so the two are not open together.
	/// </summary>
	private void onBtnEditStage(string btnName)
	{
        PageMgr.ClosePage<EditorStageManager>();
        PageMgr.ShowPage<EditorUIMain>(new EditorData()
        {
            mode = EditorMode.Stage
        });
    }
}
