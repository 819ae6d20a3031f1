using UnityEngine;

/// <summary>
/// 列表 (VerticalScrollMove) 的一行: Init 绑定行节点，updateItem 按数据下标 (从 0 起) 刷新，setSelect 标记选中。
/// </summary>
public abstract class ItemCell
{
    protected GameObject _go;

    public GameObject gameObject
    {
        get { return _go; }
    }

    public Transform transform
    {
        get { return _go != null ? _go.transform : null; }
    }

    public bool selected { get; private set; }

    public virtual void Init(GameObject go)
    {
        _go = go;
    }

    public virtual void updateItem(int index)
    {
    }

    public virtual void setSelect(bool selected)
    {
        this.selected = selected;
    }
}
