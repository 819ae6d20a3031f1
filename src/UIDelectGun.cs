/*
 * A confirmation dialog for deleting a gun, opened by GunItemDrag when a gun is dropped on the
 * dustbin. InitUI is called after the page is shown, once Awake has bound the widgets, and fills
 * in the gun's image, name and level from its config. Yes closes the page, destroys the gun and
 * raises DestoryGun; No and close only close the page.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIDelectGun : UIPage
{
    Button m_CloseBtn;
    Image  m_GunImage;
    Text   m_GunName;
    Text   m_GunLv;
    Button m_YesBtn;
    Button m_NoBtn;
    Config.gunCell cell;
    GunItem gunItem;
    public UIDelectGun() :
        base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIDelectGun";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    public void InitUI(GunItem _gunItem)
    {
        gunItem = _gunItem;
        cell = Config.gunConfig.getInstace().getCell(gunItem.GunId);
        string key = CSUtils.getFirstIdWithValue(Config.gunConfig.getInstace().AllData, cell);
        // This uses the same two-digit sprite naming as GunItemDrag, so id "12" gives
        // "UIAtlas/man/12".
        string spriteName = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(key));
        m_GunImage.sprite = Game.ResourceMgr.LoadSprite(spriteName);
        m_GunImage.SetNativeSize();
        Global.SetText(m_GunName, cell.name);
        // The level text is the GunId itself, for example "LV 5".
        m_GunLv.text = "LV " + gunItem.GunId;
    }

    void registerCompents()
    {
        m_CloseBtn = RegistBtnAndClick("Image/closebutton", onBtnClose);
        m_GunImage = RegistCompent<Image>("Image/gun");
        m_GunName = RegistCompent<Text>("Image/gunname");
        m_GunLv = RegistCompent<Text>("Image/gunlv");
        m_YesBtn = RegistBtnAndClick("Image/buttons/yesbutton", onYesBtn);
        m_NoBtn = RegistBtnAndClick("Image/buttons/nobutton", onBtnClose);
    }

    void onYesBtn(string  obj)
    {
        // The page closes first, and gunItem is still held afterwards so the DestoryGun event can
        // pass it on.
        onBtnClose(obj);
        gunItem.DestroyGun();
        GameEvents.uiEvent.DestoryGun.Invoke(gunItem);
    }
    void onBtnClose(string obj)
    {
        PageMgr.ClosePage<UIDelectGun>();
    }
}
