/*
 * Lists layout templates as preview rows and opens the selected one in EditorUIMain in LayoutTpl
 * mode. The row count is taken from LayoutTplUtil once, when the page is built. Refresh redraws
 * the existing rows without recounting. Clicks from preview rows come back through GameEvents and
 * mark the clicked row selected.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class EditorTplManager : UIPage
{
    private GameObject m_scrollView;
    private VerticalScrollMove _layoutList;
    
	public EditorTplManager() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
	{ 
        uiPath = "UIPrefab/StageEditor/EditorTplManager";
	}
	
	public override void Awake(GameObject go)
	{
		base.Awake(go);

        registerCompents();
	}

    private void registerCompents()
    {
        RegistBtnAndClick("bgframe/btn_close", onBtnClose);
        RegistBtnAndClick("bgframe/btnAdd", onBtnAddTpl);
        RegistBtnAndClick("bgframe/btnDelete", onBtnDeleteTpl);
        RegistBtnAndClick("bgframe/btnEdit", onBtnEditTpl);
        _layoutList = RegistCompent<VerticalScrollMove>("bgframe/previewBg/scrollview");
        int itemCount = LayoutTplUtil.getTotalTplCount();
        // Template count is read once here, and Refresh does not recount it.
        _layoutList.InitListData<EditorPreviewItem>(itemCount);
        m_scrollView = _layoutList.gameObject;

        GameEvents.uiEvent.clickTplPreviewLayout = onClickPreviewTpl;
    }

	public override void Refresh()
	{
        base.Refresh();
        _layoutList.Refresh();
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

    private List<LayoutIdiomItem> getStageIdiomLayout()
    {
        // Row i maps to the i-th template from getTplConfigInOrder, the lookup the preview rows
        // draw from, so the edited layout matches the highlighted row.
        int selectIndex = _layoutList.getCurSelectedIndex();
        LayoutTplItem tplItem = LayoutTplUtil.getTplConfigInOrder(selectIndex);
        return LayoutTplUtil.convertTplToStageIdiomLayout(tplItem);
    }

    private void onClickPreviewTpl(EditorPreviewItem item)
    {
        _layoutList.setSelect(item);
    }

	private void onBtnClose(string btnName)
	{
        PageMgr.ClosePage<EditorTplManager>();
    }

	private void onBtnAddTpl(string btnName)
	{
        
    }

	private void onBtnDeleteTpl(string btnName)
	{
        
    }

	private void onBtnEditTpl(string btnName)
	{
        // Closes this page before handing the converted layout to the editor page. No stage number
        // is set in this mode.
        PageMgr.ClosePage<EditorTplManager>();
        PageMgr.ShowPage<EditorUIMain>(new EditorData()
        {
            mode = EditorMode.LayoutTpl, 
            data = getStageIdiomLayout()
        });
    }
}
