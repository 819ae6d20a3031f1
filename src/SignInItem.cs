/*
 * Shows one day's reward in the seven-day sign-in panel. Awake finds the child widgets, and Init
 * fills in the day label, reward count and icon from a login config row. Refresh marks the day as
 * claimed once the player's signed-in count has passed it.
 */
using UnityEngine;
using Config;
using UnityEngine.UI;
using Game;

public class SignInItem : MonoBehaviour
{
    /// <summary>
    /// Taken from config. A row counts as claimed when day is below signInDays: with signInDays 3,
    /// the rows for days 1 and 2 are flagged and day 3 is not.
    /// </summary>
    private int day;
    private Text dayTxt;
    private Text numTxt;
    private Image rewardImg;
    private GameObject signedInFlag;
    private Image iconImg;
    private Color grayColor = new Color(0.749019623f, 0.749019623f, 0.749019623f);

    private void Awake()
    {
        dayTxt = transform.Find("daybg/dayTxt").GetComponent<Text>();
        numTxt = transform.Find("rewardbg/num").GetComponent<Text>();
        rewardImg = transform.Find("rewardbg").GetComponent<Image>();
        signedInFlag = transform.Find("rewardbg/signedInFlag").gameObject;
        iconImg = transform.Find("rewardbg/icon").GetComponent<Image>();
    }

    /// <summary>
    /// 刷新签到状态
    /// </summary>
    public void Refresh(bool canSignIn)
    {
        signedInFlag.SetActive(day < Global.gPlayerData.signInDays);

        if (day < Global.gPlayerData.signInDays)
        {
            Global.SetText(numTxt, "已领取");
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Config.daysLoginCell daysloginDesc)
    {
        day = daysloginDesc.day;
        Global.SetText(dayTxt, string.Format(Global.GetLanguageText("dayIndex"), day), null, false);
        numTxt.text = string.Format("x{0}", daysloginDesc.reward);

        // Types 1, 2 and 3 pick the coin, diamond and gun icon. Any other type keeps the prefab's
        // icon.
        switch (daysloginDesc.type)
        {
            case 1:
                iconImg.sprite = ResourceMgr.LoadSprite("UIAtlas/main/mergegun_coin");
                break;
            case 2:
                iconImg.sprite = ResourceMgr.LoadSprite("UIAtlas/main/mergegun_diamonds");
                break;
            case 3:
                iconImg.sprite = ResourceMgr.LoadSprite("UIAtlas/main/mergegun_threegun");
                break;
            default:
                break;
        }
    }
}
