/*
 * Holds a 30-row table of per-level data keyed "1" to "30", built on the first getInstace call and
 * then shared. Each row gives the experience needed to level up, a max_plane cap, a level-up
 * reward split into a float and a unit code, and a diamond reward. A missing key makes getCell
 * return null.
 */
using System.Collections.Generic;

namespace Config
{
	public class UserLevelDataConfig
	{
		private static UserLevelDataConfig _inst;


		/// <summary>
		/// Matches the keys "1" to "30"; a lookup for level 31 returns null.
		/// </summary>
		public readonly int RowNum = 30;
		public Dictionary<string, UserLevelDataCell> AllData;
		private UserLevelDataConfig()
		{

		}

		public static UserLevelDataConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new UserLevelDataConfig();
			_inst.InitData();
			return _inst;
		}


		public UserLevelDataCell getCell(string key)
		{
			UserLevelDataCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		public UserLevelDataCell getCell(int key)
		{
			UserLevelDataCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, UserLevelDataCell>();
			// level_up_exp rises on every row, from 6 at level 1 to 9610 at level 30.
			AllData.Add("1",new UserLevelDataCell(6,4,0f,0,0));
			AllData.Add("2",new UserLevelDataCell(12,5,0f,0,0));
			AllData.Add("3",new UserLevelDataCell(24,6,0f,0,3));
			AllData.Add("4",new UserLevelDataCell(36,7,0f,0,0));
			AllData.Add("5",new UserLevelDataCell(80,8,0f,0,3));
			AllData.Add("6",new UserLevelDataCell(130,9,0f,0,0));
			AllData.Add("7",new UserLevelDataCell(200,10,0f,0,0));
			AllData.Add("8",new UserLevelDataCell(300,11,0f,0,3));
			AllData.Add("9",new UserLevelDataCell(390,12,0f,0,0));
			// max_plane rises by one per level from 4 up to 13 at this row, then stays at 13 for
			// every higher level.
			AllData.Add("10",new UserLevelDataCell(430,13,0f,0,0));
			// From this row on, level_up_reward must be read together with level_up_reward_units:
			// the float drops from 528.44 at level 16 (unit 2) to 1.902 at level 17 (unit 3), so
			// the float alone does not order the rewards.
			AllData.Add("11",new UserLevelDataCell(520,13,1.31f,2,3));
			AllData.Add("12",new UserLevelDataCell(680,13,4.18f,2,0));
			AllData.Add("13",new UserLevelDataCell(770,13,13.79f,2,0));
			AllData.Add("14",new UserLevelDataCell(980,13,41.94f,2,5));
			AllData.Add("15",new UserLevelDataCell(1210,13,146.79f,2,0));
			AllData.Add("16",new UserLevelDataCell(1470,13,528.44f,2,0));
			AllData.Add("17",new UserLevelDataCell(1750,13,1.902f,3,5));
			AllData.Add("18",new UserLevelDataCell(2060,13,5.036f,3,0));
			AllData.Add("19",new UserLevelDataCell(2390,13,14.1f,3,5));
			AllData.Add("20",new UserLevelDataCell(2750,13,39.48f,3,0));
			AllData.Add("21",new UserLevelDataCell(3130,13,118.439f,3,5));
			AllData.Add("22",new UserLevelDataCell(3540,13,318.207f,3,0));
			AllData.Add("23",new UserLevelDataCell(3970,13,1.018f,4,5));
			AllData.Add("24",new UserLevelDataCell(4430,13,3.36f,4,0));
			AllData.Add("25",new UserLevelDataCell(4910,13,11.425f,4,10));
			AllData.Add("26",new UserLevelDataCell(5420,13,38.845f,4,10));
			AllData.Add("27",new UserLevelDataCell(6370,13,89.641f,4,10));
			AllData.Add("28",new UserLevelDataCell(7390,13,286.853f,4,10));
			AllData.Add("29",new UserLevelDataCell(8470,13,717.132f,4,10));
			// Row 30 is the only row with unit 5 and the only one with reward_diamond 20.
			AllData.Add("30",new UserLevelDataCell(9610,13,1.506f,5,20));
		}
	}

/*===============config bean=========================*/
	public class UserLevelDataCell
	{
		/// <summary>
		/// Levels 1 to 10 all store a level_up_reward of 0 with unit 0.
		/// </summary>
		public readonly int level_up_exp ;
		public readonly int max_plane ;
		public readonly float level_up_reward ;
		public readonly int level_up_reward_units ;
		public readonly int reward_diamond ;
		public UserLevelDataCell(int level_up_exp,int max_plane,float level_up_reward,int level_up_reward_units,int reward_diamond)
		{
			this.level_up_exp = level_up_exp;
			this.max_plane = max_plane;
			this.level_up_reward = level_up_reward;
			this.level_up_reward_units = level_up_reward_units;
			this.reward_diamond = reward_diamond;
		}
	}
}
