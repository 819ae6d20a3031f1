/*
 * Settings page with two switches, sound and shake. Each switch is a checkmark image that sits at
 * x -36 when on and at 36 when off. Refresh snaps both checkmarks to the stored flags through
 * InitState. A click flips the flag in Global.gPlayerData at once, slides the checkmark with a 0.2
 * second linear DOTween, and swaps its sprite when the tween completes.
 */
using DG.Tweening;
using Game;
using UnityEngine;
using UnityEngine.UI;
using UFrame.Util;


public class UISettings : UIPage
{
    Image m_SoundImage, m_ShakeImage;
    Button m_SoundBtn, m_ShakeBtn;
    public UISettings() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UISettings";
    }
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    void registerCompents()
    {
        RegistBtnAndClick("Image/ClosBtn", (string name) =>
        {
            PageMgr.ClosePage<UISettings>();
        });
        m_SoundImage = RegistCompent<Image>("Image/PlaySoundBox/CtrlBg/Checkmark");
        m_ShakeImage = RegistCompent<Image>("Image/ShakeBox/CtrlBg/Checkmark");
        m_SoundBtn = RegistBtnAndClick("Image/PlaySoundBox/CtrlBg", OnChangeSound);
        m_ShakeBtn = RegistBtnAndClick("Image/ShakeBox/CtrlBg", OnChangeShake);
    }

    /// <summary>
    /// Sets position and sprite directly with no tween; the two blocks share x and sprName, and
    /// each block reassigns them before use.
    /// </summary>
    void InitState()
    {
        float x = 0f;
        string sprName = null;
        if (Global.gPlayerData.isPlaySound)
        {
            x = -36f;
            sprName = "settings_open";
        }
        else
        {
            x = 36f;
            sprName = "settings_close";
        }
        // localPosition is a struct, so it is copied, changed and written back; only x moves,
        // while y and z are kept.
        var localPos = m_SoundImage.transform.localPosition;
        localPos.x = x;
        m_SoundImage.transform.localPosition = localPos;

        m_SoundImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/" + sprName);

        if (Global.gPlayerData.isShake)
        {
            x = -36f;
            sprName = "settings_open";
        }
        else
        {
            x = 36f;
            sprName = "settings_close";
        }
        localPos = m_ShakeImage.transform.localPosition;
        localPos.x = x;
        m_ShakeImage.transform.localPosition = localPos;
        m_ShakeImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/" + sprName);
    }

    void OnChangeSound(string obj)
    {
        // The flag is written before the tween starts, so the stored value is already correct
        // while the animation runs.
        Global.gPlayerData.isPlaySound = !Global.gPlayerData.isPlaySound;
        if (Global.gPlayerData.isPlaySound)
        {
            // The tween animates a local float from the off end (36) to the on end (-36), whatever
            // the checkmark's current position.
            float num = 36;
            // pos is captured once, so OnUpdate keeps the y and z from the moment of the click and
            // rewrites only x each frame.
            var pos = m_SoundImage.transform.localPosition;
            var t = DOTween.To(() => { return num; }, x => { num = x; }, -36, 0.2f);
            // The sprite changes only when the tween completes, so the old sprite shows during the
            // 0.2 second slide.
            t.OnComplete(() =>
            {
                m_SoundImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_open");
            });
            t.SetEase(DG.Tweening.Ease.Linear);
            t.OnUpdate(()=> 
            {
                pos.x = num;
                m_SoundImage.transform.localPosition = pos;
            });
        }
        else
        {
            // Reverse direction: from -36 to 36, ending on the closed sprite.
            float num = -36;
            var pos = m_SoundImage.transform.localPosition;
            var t = DOTween.To(() => { return num; }, x => { num = x; }, 36, 0.2f);
            t.OnComplete(() =>
            {
                m_SoundImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_close");
            });
            t.SetEase(DG.Tweening.Ease.Linear);
            t.OnUpdate(() =>
            {
                pos.x = num;
                m_SoundImage.transform.localPosition = pos;
            });
        }
    }

    /// <summary>
    /// Same switch logic as OnChangeSound, applied to the shake flag and its checkmark.
    /// </summary>
    void OnChangeShake(string obj)
    {
        Global.gPlayerData.isShake = !Global.gPlayerData.isShake;
        if (Global.gPlayerData.isShake)
        {
            float num = 36;
            var pos = m_ShakeImage.transform.localPosition;
            var t = DOTween.To(() => { return num; }, x => { num = x; }, -36, 0.2f);
            t.OnComplete(() =>
            {
                m_ShakeImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_open");
            });
            t.SetEase(DG.Tweening.Ease.Linear);
            t.OnUpdate(() =>
            {
                pos.x = num;
                m_ShakeImage.transform.localPosition = pos;
            });
        }
        else
        {
            float num = -36;
            var pos = m_ShakeImage.transform.localPosition;
            var t = DOTween.To(() => { return num; }, x => { num = x; }, 36, 0.2f);
            t.OnComplete(() =>
            {
                m_ShakeImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_close");
            });
            t.SetEase(DG.Tweening.Ease.Linear);
            t.OnUpdate(() =>
            {
                pos.x = num;
                m_ShakeImage.transform.localPosition = pos;
            });
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        // Runs on every Refresh, so both checkmarks match the saved flags each time the page is
        // shown.
        InitState();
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
