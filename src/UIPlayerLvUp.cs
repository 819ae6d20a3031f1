/*
 * Level-up popup listing up to three rewards for the player's current level: extra gun base slots,
 * coins and diamonds. Each reward is computed from the level config and hidden when it is zero.
 * registerCompents builds the reward rows once in Awake, and InitUI fills them in Awake and again
 * on every Refresh. Both the close button and the shaderbase object close the page.
 */
using Game;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UIPlayerLvUp : UIPage
{
    /// <summary>
    /// Groups one reward row's root object, image and two texts, so InitUI can show, hide and fill
    /// the row by index.
    /// </summary>
    class RewardImg
    {
        public GameObject obj;
        public Image img;
        public Text numTxt;
        public Text descTxt;

        public RewardImg(GameObject _obj,Image _img,Text _NumTxt,Text _DescTxt)
        {
            obj = _obj;
            img = _img;
            numTxt = _NumTxt;
            descTxt = _DescTxt;
        }

        public void UpdateInfo(string imgName,string num,string desc)
        {
            numTxt.text = num;
            Global.SetText(descTxt, desc);
            img.SetNativeSize();
        }

        public void SetActive(bool isShow)
        {
            obj.SetActive(isShow);
        }
    }

    Button _btnClose;
    Text _LvText;
    Transform _RewardGroup;

    List<RewardImg> rewardImgs = new List<RewardImg>();

    public UIPlayerLvUp() :base(UIType.Fixed, UIMode.DoTween, UICollider.None){
		uiPath = "UIPrefab/UIPlayerLvUp";
	}
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
        InitUI();
    }

    public void InitUI()
    {
        // Stops InitUI if it runs before registerCompents has found the reward group.
        if (_RewardGroup == null) return;
        _LvText.text = Global.gPlayerData.iPlayerLv.ToString();
        // The previous level's row is the baseline for the slot difference; for example, max_plane
        // 6 at the previous level and 8 now shows "+2".
        Config.UserLevelDataCell curCell = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv-1);
        Config.UserLevelDataCell showCell = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv);
        //1.解锁新的炮台图片
        int newPlaneNum = showCell.max_plane - curCell.max_plane;
        //2.金币奖励
        MoneyData coinData = PowerUpMgr.getMoneydata(showCell.level_up_reward, showCell.level_up_reward_units);
        //3.钻石奖励
        int diamond = showCell.reward_diamond;

        // Rows 0, 1 and 2 are indexed directly, so the prefab needs RewardImg1 to RewardImg3 under
        // RewardGroup.
        if(newPlaneNum != 0)
        {
            rewardImgs[0].SetActive(true);
            rewardImgs[0].UpdateInfo("mergegun_gunbase", "+"+newPlaneNum, "Level_Up_Gun_Region");
        }
        else
        {
            rewardImgs[0].SetActive(false);
        }
        // The show label is used for display, but the raw Value string, parsed as a long, decides
        // visibility; a value outside long's range throws.
        if (long.Parse(coinData.Value) != 0)
        {
            rewardImgs[1].SetActive(true);
            rewardImgs[1].UpdateInfo("mergegun_coin", "+"+coinData.getShowLabel(), "Level_Up_Coin");
        }
        else
        {
            rewardImgs[1].SetActive(false);
        }
        if (diamond != 0)
        {
            rewardImgs[2].SetActive(true);
            rewardImgs[2].UpdateInfo("mergegun_diamond", "+"+diamond, "Level_Up_Diamonds");
        }
        else
        {
            rewardImgs[2].SetActive(false);
        }
    }

    void registerCompents()
    {
        _btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
        _LvText = RegistCompent<Text>("Image/LvImg/LvText");
        _RewardGroup = RegistCompent<Transform>("Image/RewardGroup");
        // Children are looked up by the names RewardImg1 to RewardImgN, where N is the child
        // count. A missing name is skipped, which moves the later rows to lower list indexes.
        for(int i = 1; i <= _RewardGroup.childCount; i++)
        {
            Transform rewardTransform = RegistCompent<Transform>("Image/RewardGroup/RewardImg"+i);
            if (rewardTransform != null)
            {
                Image img = RegistCompent<Image>("Image/RewardGroup/RewardImg" + i + "/Image");
                Text NumTxt = RegistCompent<Text>("Image/RewardGroup/RewardImg" + i + "/Num");
                Text DescTxt = RegistCompent<Text>("Image/RewardGroup/RewardImg" + i + "/Desc");

                RewardImg reward = new RewardImg(rewardTransform.gameObject, img, NumTxt, DescTxt);
                rewardImgs.Add(reward);
            }
        }
        
        RegistBtnAndClick("shaderbase", onBtnClose);
    }

    void onBtnClose(string obj)
    {
        PageMgr.ClosePage<UIPlayerLvUp>();
    }

    public override void Refresh()
    {
        base.Refresh();
        InitUI();
    }

    public override void Active()
    {
        base.Active();
        // The sound plays each time the page becomes active, separately from the Refresh that
        // fills the rewards.
        SoundMgr.Inst.PlaySound("level_up");
    }

    public override void Hide()
    {
        base.Hide();
    }
}
