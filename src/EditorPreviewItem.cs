/*
 * One row of the editor's preview lists. It draws a layout as 28-unit red squares on a 9 by 9
 * mini-grid under baseNode. Init decides whether the row shows templates or saved stages by
 * checking whether the EditorTplManager page is visible. The same flag picks which GameEvents
 * click handler the row reports to. Each updateItem clears the old squares and redraws for the new
 * index, while selection only toggles the selectImg highlight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class EditorPreviewItem : ItemCell
{
    private GameObject _baseNode;
    private Image _selectImg;
    private float imgWidth = 28f;
    private float imgHeight = 28f;

    private bool _isTplPage;
    public override void Init(GameObject go)
    {
        base.Init(go);

        _baseNode = transform.Find("baseNode").gameObject;
        _selectImg = transform.Find("selectImg").GetComponent<Image>();
        // Read once here, so a row keeps its mode for its whole lifetime.
        _isTplPage = PageMgr.isPageVisible<EditorTplManager>();
        RegistBgClick(onBgClick);
    }

    /// <summary>
    /// No listener is added when there is no Button. A click plays the "button" sound, then calls
    /// the handler with an empty string.
    /// </summary>
    private void RegistBgClick(Action<string> onClick)
    {
        Button btn = null;
        if (transform != null)
        {
            btn = transform.GetComponent<Button>();
            if (btn == null) return;
            btn.onClick.AddListener(()=>
            {
                SoundMgr.Inst.PlaySound("button");
                onClick(string.Empty);
            });
        }
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        // 先清掉上次画的方块, 刷新或换了下标的行不会叠加两份布局
        foreach (Transform child in _baseNode.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        if (_isTplPage)
        {
            initTplLayoutPreview(index);
        }
        else
        {
            initStageLayoutPreview(index);
        }
    }

    public override void setSelect(bool selected)
    {
        base.setSelect(selected);
        updateSelectState();
    }

    private void initTplLayoutPreview(int index)
    {
        // Uses the same getTplConfigInOrder lookup as EditorTplManager, so row i shows the
        // template that selecting row i would edit.
        LayoutTplItem tplItem = LayoutTplUtil.getTplConfigInOrder(index);
        if (tplItem != null)
        {
            List<LayoutIdiomItem> idiomLayout = LayoutTplUtil.convertTplToStageIdiomLayout(tplItem);
            initStageGrid(idiomLayout);
        }
    }

    /// <summary>
    /// 关卡页的第 index 行: 已保存的第 index 个关卡, 每个有字的格子一个方块
    /// </summary>
    private void initStageLayoutPreview(int index)
    {
        List<int> stageIndexs = EditorlUtil.getAllStageIndexs();
        StageData stageData = index < stageIndexs.Count ? EditorlUtil.loadStage(stageIndexs[index]) : null;
        if (stageData != null)
        {
            initAllWordItem(stageData.wordArr.ConvertAll(word => new IdiomPosWord() { index = word.y * 9 + word.x }));
        }
    }

    private void initStageGrid(List<LayoutIdiomItem> idiomLayout)
    {
        List<IdiomPosWord> posWordList = null;
        for (int i = 0; i < idiomLayout.Count; i++)
        {
            LayoutIdiomItem item = idiomLayout[i];
            // Each idiom's occupied cells are appended to one list, so cells shared where idioms
            // cross appear more than once.
            List<IdiomPosWord> tempPosWordList = EditorlUtil.getExistWordsInGridPos(idiomLayout, item, true);
            if (posWordList == null)
            {
                posWordList = tempPosWordList;
            }
            else
            {
                posWordList.AddRange(tempPosWordList);
            }
        }
        // IdiomPosWordComparer drops those repeats, so each cell gets a single square.
        List<IdiomPosWord> posWordFilters = posWordList.Distinct(new IdiomPosWordComparer()).ToList();
        initAllWordItem(posWordFilters);
    }

    private void initAllWordItem(List<IdiomPosWord> posWordList)
    {
        // The grid starts four cells left of and below the centre. Index 40 (column 4, row 4)
        // lands at (0, 0), and index 21 (column 3, row 2) at (-28, -56).
        float posStartX = -imgWidth * 4;
        float posStartY = -imgHeight * 4;
        for (int i = 0; i < posWordList.Count; i++)
        {
            Image img = addOneBlockImg();
            IdiomPosWord item = posWordList[i];
            int index = item.index;
            int column = index % 9;
            int row = index / 9;
            
            float posX = posStartX + imgWidth * column;
            float posY = posStartY + imgWidth * row;
            img.transform.localPosition = new Vector2(posX, posY);
        }
    }

    private Image addOneBlockImg()
    {
        Sprite spt = ResourceMgr.LoadSprite("UIAtlas/main/red_bg");
        GameObject imgGo = new GameObject();
        imgGo.name = "img";
        Image img = imgGo.AddComponent<Image>();
        img.sprite = spt;
        imgGo.GetComponent<RectTransform>().sizeDelta = new Vector2(imgWidth, imgHeight);

        // Parented to baseNode, so the next updateItem clears this square along with the rest.
        imgGo.transform.SetParent(_baseNode.transform);
        imgGo.transform.localPosition = Vector3.zero;
        imgGo.transform.localScale = Vector3.one;
        return img;
    }

    private void updateSelectState()
    {
        _selectImg.gameObject.SetActive(selected);
    }

    private void onBgClick(string str)
    {
        // The handler registered by the template or stage manager page marks this row selected in
        // its list.
        if (_isTplPage)
        {
            GameEvents.uiEvent.clickTplPreviewLayout(this);
        }
        else
        {
            GameEvents.uiEvent.clickStagePreviewLayout(this);
        }
    }
}
