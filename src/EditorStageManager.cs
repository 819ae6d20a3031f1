/*
 * Lists the saved stages as preview rows and lets the user add, delete or edit one. Refresh
 * reloads the saved stage numbers each time the page shows, and the selected row is mapped through
 * that list to a stage number. Add and Edit close this page and open EditorUIMain in Stage mode
 * with an EditorData describing what to edit.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

using Common;

using Logger;
using DG.Tweening;

public class EditorStageManager : UIPage
{
    private GameObject m_scrollView;
    private VerticalScrollMove _layoutList;
    private List<int> _stageIndexs;
    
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

        // Set in Awake, before Refresh first fills the list, so stage-mode preview rows report
        // their clicks to this page.
        GameEvents.uiEvent.clickStagePreviewLayout = clickStagePreviewLayout;
    }

	public override void Refresh()
	{
        base.Refresh();
        // 每次显示按已保存的关卡重建列表, 一行一关
        _stageIndexs = EditorlUtil.getAllStageIndexs();
        _layoutList.InitListData<EditorPreviewItem>(_stageIndexs.Count);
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
        _layoutList.setSelect(item);
    }

    /// <summary>
    /// 选中行的关卡编号, 没有选中为 0
    /// </summary>
    private int getSelectedStageIndex()
    {
        int selectIndex = _layoutList.getCurSelectedIndex();
        // The row position maps to a stage number: with saved stages [1, 2, 5], row 2 selects
        // stage 5.
        return selectIndex < 0 ? 0 : _stageIndexs[selectIndex];
    }

	private void onBtnClose(string btnName)
	{
        PageMgr.ClosePage<EditorStageManager>();
    }

	/// <summary>
	/// 新关卡从一个三成语的模板开始, 编号排在已有关卡之后, 保存时才写入文件
	/// </summary>
	private void onBtnAddStage(string btnName)
	{
        PageMgr.ClosePage<EditorStageManager>();
        PageMgr.ShowPage<EditorUIMain>(new EditorData()
        {
            mode = EditorMode.Stage,
            data = LayoutTplUtil.getTplStageIdiomLayout(3),
            stageIndex = EditorlUtil.getNewStageIndex()
        });
    }

	private void onBtnDeleteStage(string btnName)
	{
        int stageIndex = getSelectedStageIndex();
        // Stage number 0 means nothing is selected, so nothing is deleted. After the file is
        // removed, the list is rebuilt to match what remains on disk.
        if (stageIndex > 0)
        {
            File.Delete(EditorlUtil.getStagePath(stageIndex));
            Refresh();
        }
    }

	private void onBtnEditStage(string btnName)
	{
        PageMgr.ClosePage<EditorStageManager>();
        // With no row selected, the editor receives stage index 0.
        PageMgr.ShowPage<EditorUIMain>(new EditorData()
        {
            mode = EditorMode.Stage,
            stageIndex = getSelectedStageIndex()
        });
    }
}
