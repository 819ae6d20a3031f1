/*
 * Builds a vertical list by cloning one row template per data item under content, each row placed
 * a full template height below the previous one. Each row gets a new ItemCell of the requested
 * type that is initialized with the row and filled by index. Rebuilding destroys the previous rows
 * first; Refresh and selection then work over the stored cells in row order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 竖直列表: 每条数据从行模板复制出一行，自上而下排开，每行交给一个 ItemCell。
/// 行模板在 prefab 里设 itemPrefab，不设则取 content 的第一个子节点; 模板本身隐藏。
/// </summary>
public class VerticalScrollMove : MonoBehaviour
{
    /// <summary>
    /// 行的父节点，不设则为列表自身
    /// </summary>
    public Transform content;
    /// <summary>
    /// 行模板
    /// </summary>
    public GameObject itemPrefab;

    /// <summary>
    /// Cells in row order, so a cell's position in this list is the data index passed to
    /// updateItem.
    /// </summary>
    private List<ItemCell> _cells = new List<ItemCell>();

    /// <summary>
    /// 按条数重建列表: 第 i 行 Init 后以 updateItem(i) 填充
    /// </summary>
    public void InitListData<T>(int count) where T : ItemCell, new()
    {
        if (content == null)
        {
            content = transform;
        }
        if (itemPrefab == null && content.childCount > 0)
        {
            itemPrefab = content.GetChild(0).gameObject;
        }
        if (itemPrefab == null)
        {
            Debug.LogWarning(name + " 没有行模板");
            return;
        }
        // The template stays in content but hidden; each clone is switched on after cloning.
        itemPrefab.SetActive(false);
        for (int i = 0; i < _cells.Count; i++)
        {
            if (_cells[i].gameObject != null)
            {
                Destroy(_cells[i].gameObject);
            }
        }
        _cells.Clear();

        RectTransform rect = itemPrefab.GetComponent<RectTransform>();
        // Rows step down by the template's height: height 100 and template y 0 put row 3 at y
        // -300. Without a RectTransform the height is 0 and all rows overlap.
        float rowHeight = rect != null ? rect.rect.height : 0;
        Vector3 firstPos = itemPrefab.transform.localPosition;
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(itemPrefab, content, false);
            go.name = itemPrefab.name + i;
            go.transform.localPosition = firstPos + Vector3.down * (rowHeight * i);
            go.SetActive(true);
            T cell = new T();
            cell.Init(go);
            cell.updateItem(i);
            _cells.Add(cell);
        }
    }

    /// <summary>
    /// 数据变了: 每行重新 updateItem
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < _cells.Count; i++)
        {
            _cells[i].updateItem(i);
        }
    }

    /// <summary>
    /// 单选: 选中 item，其余行取消选中
    /// </summary>
    public void setSelect(ItemCell item)
    {
        for (int i = 0; i < _cells.Count; i++)
        {
            // Compares references, so passing a cell that is not in this list deselects every row.
            _cells[i].setSelect(_cells[i] == item);
        }
    }

    /// <summary>
    /// 选中行的下标，没有选中为 -1
    /// </summary>
    public int getCurSelectedIndex()
    {
        // Returns the first selected row if several are marked.
        return _cells.FindIndex(cell => cell.selected);
    }
}
