/*
 * Defines a popup page with no show animation that loads its own mask prefab; each override only
 * calls the base behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIMask : UIPage
{
    public UIMask() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIMask";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
