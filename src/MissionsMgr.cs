/*
 * Keeps the daily and achievement mission lists in step with the player's saved records in
 * Global.gPlayerData.CompleteMissions. The lazily created singleton builds both lists once through
 * InitMissionList. For each config row it reuses a saved unclaimed record or makes a fresh one,
 * and leaves claimed missions out. UpdateGetGunNum and UpdateMissionList add to CurCompleteNum,
 * mark a mission claimable once it reaches its target, save it through UpdateMissionData and
 * resort by completion ratio. Records are shared by reference between the lists and the saved
 * list, so a field change shows in both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionsMgr
{

	static MissionsMgr _inst;

    public List<MissionData> DailyDataList;

    public List<MissionData> AchieveDataList;

	public MissionsMgr ()
	{
	}

	/// <summary>
	/// Builds both lists on first access, so the count and update methods can rely on them being
	/// set.
	/// </summary>
	public static MissionsMgr getInstace ()
	{
		if (_inst != null) {
			return _inst;
		}
		_inst = new MissionsMgr ();
        _inst.InitMissionList();
        return _inst;
    }

    //获取可领取任务的数量
     public int GetMissionIsGetNum ()
    {
        // Counts the claimable (State02) entries across both lists; the result equals
        // GetDailyDataNum() + GetAchieveDataNum().
        int num = 0;
        for (int i=0;i< DailyDataList.Count;++i)
        {
            if (DailyDataList[i].state == MissionsState.State02)
            {
                num++;
            }
        }
        for (int j=0;j<AchieveDataList.Count;++j)
        {
            if (AchieveDataList[j].state == MissionsState.State02)
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// Values match the config's task_type column, which InitMissionList casts directly. Rows with
    /// task_type 1 go to the daily list and all others to achievements.
    /// </summary>
    public enum MissionType
    {
        Daily= 1,//每日任务
        Achieve=2,//成就任务
        
	}
    public enum MissionsSubType
    {
        SubType01 =1,     //消灭次数
        SubType02 = 2,   //消灭数量
        SubType03 = 3,   //获得机型
        SubType04 = 4,  //累计消灭星星

        SubType05 = 5,    //领取流量
        SubType06 = 6,      //升级天赋
        SubType07 = 7,   // 点U 次数 
        SubType08 = 8,   //回收机型
        SubType09 = 9,   //机型满级
        SubType10 = 10,   //免费点U次数有效时长

        /// <summary>
        /// UpdateGetGunNum treats every subtype from SubType03 to SubType19 as counting obtained
        /// guns, and that range includes these two.
        /// </summary>
        SubType18 =18,
        SubType19 = 19,
    }

    public enum MissionsState
    {
        State01=1,  //状态1：不可领取
        State02=2,  //状态2：可领取
        State03=3,  //状态3：已领取
    }

    /// <summary>
    /// Saved records from CompleteMissions are put straight into the lists, so changing a field
    /// here changes the saved record too. index is the config row used to look up the mission's
    /// cell.
    /// </summary>
    [Serializable]
    public class MissionData
    {
        public int index; //执行第几个任务
        public int id;  //任务id
        public MissionType task_type; //任务类型
        public int CurCompleteNum;  //当前次数
        public MissionsState state;  //状态
    }


    public int GetDailyDataNum ()
    {
        int num = 0;
        for (int i=0;i< DailyDataList.Count;++i)
        {
            if (DailyDataList[i].state == MissionsState.State02)
            {
                num++;
            }
        }
        return num;
    }
    public int GetAchieveDataNum()
    {
        int num = 0;
        for (int i = 0; i < AchieveDataList.Count; ++i)
        {
            if (AchieveDataList[i].state == MissionsState.State02)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Reads rows 1 to RowNum. Daily rows become fresh State01 records whenever the stored
    /// LastCompleteMissionTime differs from DateTime.Now.Day. Otherwise a saved unclaimed record is
    /// reused, a never-claimed mission gets a new unsaved record, and a claimed one is left out.
    /// </summary>
    public void InitMissionList ()
    {
        int MissionRowNum = Config.missionsConfig.getInstace().RowNum;
        int level = Global.gPlayerData.iMaxLockedGunId;
        DailyDataList = new List<MissionData> ();
        AchieveDataList = new List<MissionData> ();
        int Missiondate = Global.gPlayerData.LastCompleteMissionTime;
        int date = DateTime.Now.Day;
        int tempSubType = -1;
        for (int i=1;i<= MissionRowNum;++i)
        {
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(i);
            MissionData data = GetMissionsData(cell.task_id);
            if (cell.task_type == 1)
            {
                if (Missiondate != date)
                {
                    MissionData tempData = new MissionData();
                    tempData.id = cell.task_id;
                    tempData.task_type = (MissionType)cell.task_type;
                    tempData.index = i;
                    tempData.state = MissionsState.State01;
                    DailyDataList.Add(tempData);
                    // Saving the fresh record replaces the old one by id, which resets that daily
                    // mission's progress.
                    UpdateMissionData(tempData); 
                    tempSubType = cell.task_subtype;
                }
                else if (data != null)
                {
                    DailyDataList.Add(data);
                    tempSubType = cell.task_subtype;
                }
                else
                {
                    bool isGet = JudgeMissionIsGet(cell.task_id);
                    if (!isGet)
                    {
                     
                            MissionData newData = new MissionData();
                            newData.id = cell.task_id;
                            newData.task_type = (MissionType)cell.task_type;
                            newData.index = i;
                            newData.state = MissionsState.State01;
                            DailyDataList.Add(newData);
                        tempSubType = cell.task_subtype;
                    }
                }
            }
            else
            {
                // Achievements appear only once accept_level is no higher than the highest
                // unlocked gun id.
                if (cell.accept_level <= level)
                {
                    if (data != null)
                    {
                        AchieveDataList.Add(data);
                        tempSubType = cell.task_subtype;
                    }
                    else
                    {

                        bool isGet = JudgeMissionIsGet(cell.task_id);
                        if (!isGet)
                        {
                            // tempSubType holds the subtype of the last row that was added or
                            // reused, so only the first unclaimed row in a run of one subtype is
                            // listed. Example: rows A, B and C, all subtype 3, follow a subtype-2
                            // row, and A is claimed. A is skipped and leaves tempSubType at 2, B
                            // is added and sets it to 3, and C hits continue.
                            if (tempSubType == -1)
                            {
                                MissionData newData = new MissionData();
                                newData.index = i;
                                newData.id = cell.task_id;
                                newData.task_type = (MissionType)cell.task_type;
                                newData.state = MissionsState.State01;
                                // A new achievement starts from progress saved under the same id
                                // or subtype, so a follow-up mission carries on the earlier count.
                                int Num = GetMissionSubTypeCompleteNum(newData);
                                newData.CurCompleteNum = Num;
                                AchieveDataList.Add(newData);

                            }
                            else
                            {

                                if (cell.task_subtype != tempSubType)
                                {
                                    MissionData newData = new MissionData();
                                    newData.index = i;
                                    newData.id = cell.task_id;
                                    newData.task_type = (MissionType)cell.task_type;
                                    newData.state = MissionsState.State01;
                                    int Num = GetMissionSubTypeCompleteNum(newData);
                                    newData.CurCompleteNum = Num;
                                    AchieveDataList.Add(newData);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            tempSubType = cell.task_subtype;
                        }
                    }
                }
            }
        }
        DailyDataList.Sort(comparer);
        AchieveDataList.Sort(comparer);
    }
    /// <summary>
    /// complete_condition reads "first|second", and the second field is the target. A higher
    /// completion ratio sorts first, and ties go by ascending id, so 5 of 5 (1.0) comes before 3 of
    /// 10 (0.3). The config is parsed on every comparison.
    /// </summary>
    int comparer(MissionData x, MissionData y)
    {

        float xTarget = float.Parse(Config.missionsConfig.getInstace().getCell(x.index).complete_condition.Split(new char[] { '|' })[1]);
        float yTarget = float.Parse(Config.missionsConfig.getInstace().getCell(y.index).complete_condition.Split(new char[] { '|' })[1]);

        //完成百分比
        float xPercent = x.CurCompleteNum / xTarget;
        float yPercent = y.CurCompleteNum / yTarget;
        if (xPercent != yPercent)
        {
            return xPercent > yPercent ? -1 : 1;
        }
        return x.id - y.id;
    }
    /// <summary>
    /// Replaces the first entry with the same id, or removes it when the given record is claimed
    /// (State03), then resorts. An unknown id only triggers the resort.
    /// </summary>
    public void UpdateDailyList (MissionData data)
    {
        for (int i=0;i< DailyDataList.Count;++i)
        {
            if (DailyDataList[i].id == data.id)
            {
                if (data.state == MissionsState.State03)
                {
                    DailyDataList.Remove(DailyDataList[i]);
                }
                else
                {
                    DailyDataList[i] = data;
                }
                break;
            }
        }
        DailyDataList.Sort(comparer);
    }
    /// <summary>
    /// Same as UpdateDailyList, for the achievement list.
    /// </summary>
    public void UpdateAchieveList (MissionData data)
    {
        for (int i=0;i< AchieveDataList.Count;++i)
        {
            if (AchieveDataList[i].id == data.id)
            {
                if (data.state == MissionsState.State03)
                {
                    AchieveDataList.Remove(AchieveDataList[i]);
                }
                else
                {
                    AchieveDataList[i] = data;
                }
                break;
            }
        }
        AchieveDataList.Sort(comparer);
    }
    /// <summary>
    /// Called with an obtained gun id. For subtypes 3 to 19, complete_condition holds the minimum
    /// gun id and the target count, and each qualifying mission gains one. With "5|3", getting gun
    /// 6 at count 2 reaches 3, marks the mission State02 and raises the red-dot event. Only
    /// missions not yet claimed are capped at the target.
    /// </summary>
    public void UpdateGetGunNum (int gunId)
    {
        for (int i = 0; i < DailyDataList.Count; ++i)
        {
            MissionData tempData = DailyDataList[i];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(tempData.index);
            if (cell.task_subtype >= (int)MissionsMgr.MissionsSubType.SubType03 && cell.task_subtype <=(int) MissionsMgr.MissionsSubType.SubType19)
            {
                int targetId = int.Parse(cell.complete_condition.Split(new char[] { '|' })[0]);
                int targetComplete= int.Parse(cell.complete_condition.Split(new char[] { '|' })[1]);
                if (gunId >= targetId)
                {
                    tempData.CurCompleteNum += 1;
                    if (tempData.CurCompleteNum >= targetComplete )
                    {
                        if ( tempData.state != MissionsState.State03)
                        {
                            tempData.CurCompleteNum = targetComplete;
                            tempData.state = MissionsState.State02;
                            GameEvents.uiEvent.RefreshMissionRedDot.Invoke();
                        }
                    }
                    DailyDataList[i] = tempData;
                    UpdateMissionData(tempData);
                }
            }
        }
        DailyDataList.Sort(comparer);
        for (int j = 0; j < AchieveDataList.Count; ++j)
        {
            MissionData tempData = AchieveDataList[j];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(tempData.index);
            if (cell.task_subtype >= (int)MissionsMgr.MissionsSubType.SubType03 && cell.task_subtype <= (int)MissionsMgr.MissionsSubType.SubType19)
            {
                int targetId = int.Parse(cell.complete_condition.Split(new char[] { '|' })[0]);
                int targetComplete = int.Parse(cell.complete_condition.Split(new char[] { '|' })[1]);
                if (gunId >= targetId)
                {
                    tempData.CurCompleteNum += 1;
                    if (tempData.CurCompleteNum >= targetComplete)
                    {
                        if (tempData.state != MissionsState.State03)
                        {
                            tempData.CurCompleteNum = targetComplete;
                            tempData.state = MissionsState.State02;
                            GameEvents.uiEvent.RefreshMissionRedDot.Invoke();
                        }
                    }
                    AchieveDataList[j] = tempData;
                    UpdateMissionData(tempData);
                }
            }
        }
        AchieveDataList.Sort(comparer);
        // After both lists, the collection list is refreshed and the red dot is raised once more,
        // whether or not anything changed.
        CollectMgr.UpdateCollectList();
        GameEvents.uiEvent.RefreshMissionRedDot.Invoke();
    }
    /// <summary>
    /// Adds one to the mission with this id, in either list, only for subtypes 1 and 2. It uses the
    /// same target check, save and resort as UpdateGetGunNum.
    /// </summary>
    public void UpdateMissionList (int id)
    {
        for (int i=0;i< DailyDataList.Count;++i)
        {
            MissionData tempData = DailyDataList[i];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(tempData.index);
            if (tempData.id == id)
            {
                if (cell.task_subtype == (int)MissionsSubType.SubType01 || cell.task_subtype == (int)MissionsSubType.SubType02)
                {
                    tempData.CurCompleteNum += 1;
                    int targetComplete = int.Parse(cell.complete_condition.Split(new char[] { '|' })[1]);
                    if (tempData.CurCompleteNum >= targetComplete)
                    {
                        if (tempData.state != MissionsState.State03 )
                        {
                            tempData.CurCompleteNum = targetComplete;
                            tempData.state = MissionsState.State02;
                            GameEvents.uiEvent.RefreshMissionRedDot.Invoke();
                        }
                    }
                    DailyDataList[i] = tempData;
                    UpdateMissionData(tempData);
                }
            }
        }
        DailyDataList.Sort(comparer);
        for (int j = 0; j < AchieveDataList.Count; ++j)
        {
            MissionData tempData = AchieveDataList[j];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(tempData.index);
            if (tempData.id == id)
            {
                if (cell.task_subtype == (int)MissionsSubType.SubType01 || cell.task_subtype == (int)MissionsSubType.SubType02)
                {
                    tempData.CurCompleteNum += 1;
                    int targetComplete = int.Parse(cell.complete_condition.Split(new char[] { '|' })[1]);
                    if (tempData.CurCompleteNum >= targetComplete)
                    {
                        if (tempData.state != MissionsState.State03)
                        {
                            tempData.CurCompleteNum = targetComplete;
                            tempData.state = MissionsState.State02;
                            GameEvents.uiEvent.RefreshMissionRedDot.Invoke();
                        }
                    }
                    AchieveDataList[j] = tempData;
                    UpdateMissionData(tempData);
                }
            }
        }
        AchieveDataList.Sort(comparer);
    }
    /// <summary>
    /// Checks every saved record and keeps the count of the last one with the same id or subtype as
    /// data. It returns 0 when nothing is saved or nothing matches.
    /// </summary>
    public int GetMissionSubTypeCompleteNum (MissionData data)
    {
        List<MissionData> missionDatas = Global.gPlayerData.CompleteMissions;
        if (missionDatas == null || missionDatas.Count == 0)
        {
            return 0;
        }
        else
        {
            int num = 0;
            Config.missionsCell ccell = Config.missionsConfig.getInstace().getCell(data.index);
            for (int i = 0; i < missionDatas.Count; ++i)
            {
                Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(missionDatas[i].index);
                if (missionDatas[i].id == data.id || ccell.task_subtype == cell.task_subtype)
                {
                    num = missionDatas[i].CurCompleteNum;
                }
            }
            return num;
        }
    }
    /// <summary>
    /// Replaces every saved entry with the same id, otherwise appends the record. When the saved
    /// list is null nothing is stored.
    /// </summary>
    public void UpdateMissionData (MissionData data)
    {
        List<MissionData> missionDatas = Global.gPlayerData.CompleteMissions;
        if (missionDatas == null)
            return;
        if (missionDatas.Count == 0)
        {
            missionDatas.Add(data);
        }
        else
        {
            bool isUpdate = false;
            Config.missionsCell ccell = Config.missionsConfig.getInstace().getCell(data.index);
            for(int i=0;i< missionDatas.Count;++i)
            {
                Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(missionDatas[i].index);
                if (missionDatas[i].id == data.id )
                {
                    missionDatas[i] = data;
                    isUpdate = true;
                }
            }
            if (!isUpdate)
            {
                missionDatas.Add(data);
            }
        }
    }
    /// <summary>
    /// Returns the first saved record with this id that is not yet claimed, or null.
    /// InitMissionList reuses it as the live entry.
    /// </summary>
    MissionData GetMissionsData (int id)
    {
        List<MissionData> missionDatas = Global.gPlayerData.CompleteMissions;
        if (missionDatas != null && missionDatas.Count > 0)
        {
            for (int i=0;i< missionDatas.Count;++i)
            {
                if (missionDatas[i].id == id && missionDatas[i].state != MissionsState.State03)
                {
                    return missionDatas[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True only when the first saved record with this id is claimed (State03); false when no
    /// record has this id.
    /// </summary>
    bool JudgeMissionIsGet (int id)
    {
        List<MissionData> missionDatas = Global.gPlayerData.CompleteMissions;
        if (missionDatas == null || missionDatas.Count == 0)
        {
            return false;
        }
        else
        {

            for (int i = 0; i < missionDatas.Count; ++i)
            {
                if (missionDatas[i].id == id )
                {
                    if (missionDatas[i].state == MissionsState.State03)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
          
        }
    }
}
