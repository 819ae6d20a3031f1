/*
 * A singleton component that builds an ordered table of guide steps and moves the player's
 * guideStep through it. Inst adds the component to GameRoot's root object on first use, and Awake
 * registers the instance and fills the table. getGuideData maps 1-based step ids onto the table.
 * nextGuide advances Global.gPlayerData.guideStep and shows UIGuide while steps remain; once the
 * step passes the last one, it writes 10000 and closes the page.
 */
using System.Collections.Generic;
 using UnityEngine;
 using UnityEngine.UI;

public class GuideMgr : MonoBehaviour
{
    #region 3手引导
    //引导节点
    public static System.Action<GameObject,GameObject> First;
    public static System.Action<GameObject> Second;
    public static System.Action<List<GameObject>> Third;
    //第四步
    public static System.Action<List<GameObject>> Fourth;
    public static System.Action EndThirdGuide;
    #endregion

    #region 单例
    private static GuideMgr _inst;
    /// <summary>
    /// AddComponent on an active object runs Awake at once, so the table is built before Inst
    /// returns.
    /// </summary>
    public static GuideMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = GameRoot.Inst.RootObject.AddComponent<GuideMgr>();
            }
            return _inst;
        }
    }
    #endregion



    #region 普通引导表
    private List<GuideData> _guideDataList;
    /// <summary>
    /// Caches the table size, which is 8 after initGuideData and bounds both getGuideData and
    /// nextGuide.
    /// </summary>
    int guideNum = 0;
    #endregion

    void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }

        initGuideData();
    }

    void initGuideData()
    {
        // A step's id is its list position plus one, which is why the order matters: guide4 is id
        // 3 and guide3 is id 4, despite their names.
        _guideDataList = new List<GuideData>();

        //注意顺序不要改变
        #region 第一步选字
        GuideData guide1 = new GuideData();


        guide1.text = "点击“山”字补全成语";
        guide1.worldPos = new Vector2(130f, -190f);
        guide1.fingerEndWorldPos = new Vector2(0, -420f);
        guide1.fingerDirection = 2;
        guide1.distance = -100;
        guide1.speed = 0.8f;

        _guideDataList.Add(guide1);
        #endregion

        #region 第二步填字
        GuideData guide2 = new GuideData();
       
        guide2.text = "点击已填字可以将其撤回";
        guide2.worldPos = new Vector2(50f, 310f);
        guide2.fingerEndWorldPos = new Vector2(-60f, 100f);
        guide2.fingerDirection = 2;
        guide2.distance = -100;
        guide2.speed = 0.8f;

        _guideDataList.Add(guide2);
        #endregion

        #region 第三步领取
        GuideData guide4 = new GuideData();       

        guide4.text = "";
        guide4.worldPos = new Vector2(0f, 0f);
        guide4.fingerEndWorldPos = new Vector2(0f, -350f);
        guide4.fingerDirection = 2;
        guide4.distance = -100;
        guide4.speed = 0.8f;

        _guideDataList.Add(guide4);
        #endregion

        #region 特殊引导步骤,调用单独的类,这里只是做记录类型
        //3手引导的记录步骤
        GuideData guide3 = new GuideData();
       

        // These forced steps set only text, so their positions, direction, distance and speed stay
        // at default zero values.
        guide3.isForce = true;
        guide3.text = "拖动合成两名相同的角色";

        _guideDataList.Add(guide3);

        GuideData guide5 = new GuideData();


        guide5.isForce = true;
        guide5.text = "点击按钮购买新角色";

        _guideDataList.Add(guide5);
        //3手引导的记录步骤
        GuideData guide6 = new GuideData();


        guide6.isForce = true;
        guide6.text = "再次拖动合成两名相同的角色";

        _guideDataList.Add(guide6);
        GuideData guide7 = new GuideData();


        guide7.isForce = true;
        guide7.text = "保持这个节奏哦";

        _guideDataList.Add(guide7);
        GuideData guide8 = new GuideData();


        guide8.isForce = true;
        guide8.text = "快去答题吧";

        _guideDataList.Add(guide8);
        #endregion

        guideNum = _guideDataList.Count;
    }

    public GuideData getGuideData(int guideId)
    {
        // Ids are 1-based: id 1 reads index 0, while 0 or anything above 8 returns null.
        int tGuideId = guideId - 1;
        if (tGuideId < 0 || tGuideId >= guideNum)
        {
            return null;
        }

        return _guideDataList[tGuideId];
    }

    #region 初始时的一次引导
    public void InitGuide(int GuideId)
    {
    }
    #endregion

    #region 完成引导
    public void finishGuide()
    {
        // Writes the same 10000 that nextGuide stores after the last step.
        Global.gPlayerData.guideStep = 10000;
    }

    public void pauseGuide()
    {
        // Only hides the page; guideStep is left unchanged.
        PageMgr.ClosePage<UIGuide>();
    }
    #endregion

    #region 下一个引导步骤
    public void nextGuide(bool isRefresh = true, bool isVisible = true, List<GameObject> objList = null)
    {
        if (!Global.gPlayerData.getIsGuide())
        {
            return;
        }
        // The step is incremented before the check: from step 8 it becomes 9, exceeds guideNum and
        // the guide closes as finished; from step 3 it becomes 4, and UIGuide is shown with
        // objList if isRefresh is true.
        Global.gPlayerData.guideStep++;

        if (Global.gPlayerData.guideStep > guideNum)
        {
            Global.gPlayerData.guideStep = 10000;
            PageMgr.ClosePage<UIGuide>();
        }
        else
        {
            if (isRefresh)
            {
                PageMgr.ShowPage<UIGuide>(objList);
            }
        }
    }
    #endregion
}
