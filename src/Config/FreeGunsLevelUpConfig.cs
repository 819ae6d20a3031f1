/*
 * Holds six rows pairing freelevelup_chance with plus_level, keyed "0" to "5". The table is built
 * on the first getInstace call and then shared, and getCell returns null for any key outside that
 * range.
 */
using System.Collections.Generic;

namespace Config
{
	public class FreeGunsLevelUpConfig
	{
		private static FreeGunsLevelUpConfig _inst;


		/// <summary>
		/// A literal that is kept equal by hand to the six rows added in InitData; nothing here
		/// checks the two against each other.
		/// </summary>
		public readonly int RowNum = 6;
		public Dictionary<string, FreeGunsLevelUpCell> AllData;
		private FreeGunsLevelUpConfig()
		{

		}

		public static FreeGunsLevelUpConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new FreeGunsLevelUpConfig();
			_inst.InitData();
			return _inst;
		}


		public FreeGunsLevelUpCell getCell(string key)
		{
			FreeGunsLevelUpCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// getCell(6) or any negative number turns into a string that has no entry, so the result
		/// is null.
		/// </summary>
		public FreeGunsLevelUpCell getCell(int key)
		{
			FreeGunsLevelUpCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, FreeGunsLevelUpCell>();
			// Neither column ever drops from one row to the next: freelevelup_chance goes 1500,
			// 1500, 3500, 3500, 7000, 7000 and plus_level goes 1, 2, 2, 2, 3, 4.
			AllData.Add("0",new FreeGunsLevelUpCell(1500,1));
			AllData.Add("1",new FreeGunsLevelUpCell(1500,2));
			AllData.Add("2",new FreeGunsLevelUpCell(3500,2));
			AllData.Add("3",new FreeGunsLevelUpCell(3500,2));
			AllData.Add("4",new FreeGunsLevelUpCell(7000,3));
			AllData.Add("5",new FreeGunsLevelUpCell(7000,4));
		}
	}

/*===============config bean=========================*/
	public class FreeGunsLevelUpCell
	{
		public readonly int freelevelup_chance ;
		public readonly int plus_level ;
		public FreeGunsLevelUpCell(int freelevelup_chance,int plus_level)
		{
			this.freelevelup_chance = freelevelup_chance;
			this.plus_level = plus_level;
		}
	}
}
