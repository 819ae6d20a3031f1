/*
 * Holds a shared 40-row table keyed "1" to "40", built on the first getInstace call; each row
 * lists five levels and five weights. Every row uses the same weights 10, 25, 35, 20 and 10, which
 * add up to 100, so each weight reads as a share out of 100. For example, row "10" lists levels 3,
 * 4, 5, 6 and 7, and level 5 carries 35 of the 100. getCell returns null for any key without a
 * row.
 */
using System.Collections.Generic;

namespace Config
{
	/// <summary>
	/// Free-drop table keyed by the highest unlocked gun id "1" to "40": five gun levels and their weights.
	/// </summary>
	public class freeGunsConfig
	{
		private static freeGunsConfig _inst;


		/// <summary>
		/// Written by hand and not checked against AllData.Count; keep it equal to the number of
		/// rows in InitData.
		/// </summary>
		public readonly int RowNum = 40;
		public Dictionary<string, freeGunsCell> AllData;
		private freeGunsConfig()
		{

		}

		/// <summary>
		/// Creates the instance and fills it only on the first call; later calls return the same
		/// object.
		/// </summary>
		public static freeGunsConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new freeGunsConfig();
			_inst.InitData();
			return _inst;
		}


		public freeGunsCell getCell(string key)
		{
			freeGunsCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// Looks up key.ToString(), so 7 reads row "7"; keys outside 1 to 40 return null.
		/// </summary>
		public freeGunsCell getCell(int key)
		{
			freeGunsCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, freeGunsCell>();
			// Levels are id-7 .. id-3 (at least 1), never above the shop lock level; every weight is positive.
			AllData.Add("1",new freeGunsCell(1,1,1,1,1,10,25,35,20,10));
			// Rows 1 to 4 repeat level 1 in all five slots, so any draw from them yields level 1
			// whatever the weights are.
			AllData.Add("2",new freeGunsCell(1,1,1,1,1,10,25,35,20,10));
			AllData.Add("3",new freeGunsCell(1,1,1,1,1,10,25,35,20,10));
			AllData.Add("4",new freeGunsCell(1,1,1,1,1,10,25,35,20,10));
			AllData.Add("5",new freeGunsCell(1,1,1,1,2,10,25,35,20,10));
			AllData.Add("6",new freeGunsCell(1,1,1,2,3,10,25,35,20,10));
			AllData.Add("7",new freeGunsCell(1,1,2,3,4,10,25,35,20,10));
			// From row 8 on, the five levels are consecutive and the whole window moves up by one
			// per row, from 1 to 5 here to 33 to 37 in row 40.
			AllData.Add("8",new freeGunsCell(1,2,3,4,5,10,25,35,20,10));
			AllData.Add("9",new freeGunsCell(2,3,4,5,6,10,25,35,20,10));
			AllData.Add("10",new freeGunsCell(3,4,5,6,7,10,25,35,20,10));
			AllData.Add("11",new freeGunsCell(4,5,6,7,8,10,25,35,20,10));
			AllData.Add("12",new freeGunsCell(5,6,7,8,9,10,25,35,20,10));
			AllData.Add("13",new freeGunsCell(6,7,8,9,10,10,25,35,20,10));
			AllData.Add("14",new freeGunsCell(7,8,9,10,11,10,25,35,20,10));
			AllData.Add("15",new freeGunsCell(8,9,10,11,12,10,25,35,20,10));
			AllData.Add("16",new freeGunsCell(9,10,11,12,13,10,25,35,20,10));
			AllData.Add("17",new freeGunsCell(10,11,12,13,14,10,25,35,20,10));
			AllData.Add("18",new freeGunsCell(11,12,13,14,15,10,25,35,20,10));
			AllData.Add("19",new freeGunsCell(12,13,14,15,16,10,25,35,20,10));
			AllData.Add("20",new freeGunsCell(13,14,15,16,17,10,25,35,20,10));
			AllData.Add("21",new freeGunsCell(14,15,16,17,18,10,25,35,20,10));
			AllData.Add("22",new freeGunsCell(15,16,17,18,19,10,25,35,20,10));
			AllData.Add("23",new freeGunsCell(16,17,18,19,20,10,25,35,20,10));
			AllData.Add("24",new freeGunsCell(17,18,19,20,21,10,25,35,20,10));
			AllData.Add("25",new freeGunsCell(18,19,20,21,22,10,25,35,20,10));
			AllData.Add("26",new freeGunsCell(19,20,21,22,23,10,25,35,20,10));
			AllData.Add("27",new freeGunsCell(20,21,22,23,24,10,25,35,20,10));
			AllData.Add("28",new freeGunsCell(21,22,23,24,25,10,25,35,20,10));
			AllData.Add("29",new freeGunsCell(22,23,24,25,26,10,25,35,20,10));
			AllData.Add("30",new freeGunsCell(23,24,25,26,27,10,25,35,20,10));
			AllData.Add("31",new freeGunsCell(24,25,26,27,28,10,25,35,20,10));
			AllData.Add("32",new freeGunsCell(25,26,27,28,29,10,25,35,20,10));
			AllData.Add("33",new freeGunsCell(26,27,28,29,30,10,25,35,20,10));
			AllData.Add("34",new freeGunsCell(27,28,29,30,31,10,25,35,20,10));
			AllData.Add("35",new freeGunsCell(28,29,30,31,32,10,25,35,20,10));
			AllData.Add("36",new freeGunsCell(29,30,31,32,33,10,25,35,20,10));
			AllData.Add("37",new freeGunsCell(30,31,32,33,34,10,25,35,20,10));
			AllData.Add("38",new freeGunsCell(31,32,33,34,35,10,25,35,20,10));
			AllData.Add("39",new freeGunsCell(32,33,34,35,36,10,25,35,20,10));
			AllData.Add("40",new freeGunsCell(33,34,35,36,37,10,25,35,20,10));
		}
	}

/*===============config bean=========================*/
	public class freeGunsCell
	{
		/// <summary>
		/// Each random_level_0n pairs with the random_weight_0n that has the same suffix.
		/// </summary>
		public readonly int random_level_01 ;
		public readonly int random_level_02 ;
		public readonly int random_level_03 ;
		public readonly int random_level_04 ;
		public readonly int random_level_05 ;
		/// <summary>
		/// The five weights in a row add up to 100 in every row.
		/// </summary>
		public readonly int random_weight_01 ;
		public readonly int random_weight_02 ;
		public readonly int random_weight_03 ;
		public readonly int random_weight_04 ;
		public readonly int random_weight_05 ;
		/// <summary>
		/// All five levels come first, then all five weights; every argument is an int, so the
		/// compiler does not catch two swapped groups.
		/// </summary>
		public freeGunsCell(int random_level_01,int random_level_02,int random_level_03,int random_level_04,int random_level_05,int random_weight_01,int random_weight_02,int random_weight_03,int random_weight_04,int random_weight_05)
		{
			this.random_level_01 = random_level_01;
			this.random_level_02 = random_level_02;
			this.random_level_03 = random_level_03;
			this.random_level_04 = random_level_04;
			this.random_level_05 = random_level_05;
			this.random_weight_01 = random_weight_01;
			this.random_weight_02 = random_weight_02;
			this.random_weight_03 = random_weight_03;
			this.random_weight_04 = random_weight_04;
			this.random_weight_05 = random_weight_05;
		}
	}
}
