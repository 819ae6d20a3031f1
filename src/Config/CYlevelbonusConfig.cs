/*
 * Builds one shared table of 40 rows keyed "1" to "40", each row holding two ints. getInstace
 * creates it on first call and runs InitData before returning it, so callers never see an empty
 * AllData. Both getCell overloads read the same dictionary and return null, not an exception, for
 * any key that is absent, such as "0", "41" or "05".
 */
using System.Collections.Generic;

namespace Config
{
	/// <summary>
	/// Idiom stage clear reward keyed by the highest unlocked gun id "1" to "40":
	/// the gun id given and the minutes of current earnings paid (x60 s).
	/// </summary>
	public class CYlevelbonusConfig
	{
		private static CYlevelbonusConfig _inst;


		/// <summary>
		/// Kept by hand at 40 to match the rows added in InitData; nothing compares it with
		/// AllData.Count, so change it together with the rows.
		/// </summary>
		public readonly int RowNum = 40;
		public Dictionary<string, CYlevelbonusCell> AllData;
		private CYlevelbonusConfig()
		{

		}

		/// <summary>
		/// The first call pays for InitData, and every later call returns the stored instance, so
		/// the table is built once.
		/// </summary>
		public static CYlevelbonusConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new CYlevelbonusConfig();
			_inst.InitData();
			return _inst;
		}


		/// <summary>
		/// A missing key leaves retValue null and returns it; a null key makes
		/// Dictionary.TryGetValue throw ArgumentNullException.
		/// </summary>
		public CYlevelbonusCell getCell(string key)
		{
			CYlevelbonusCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// Converts with int.ToString, so 12 reads row "12"; zero, negative values and values above
		/// 40 find no row and return null.
		/// </summary>
		public CYlevelbonusCell getCell(int key)
		{
			CYlevelbonusCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, CYlevelbonusCell>();
			// man_level is the shop lock level of that row in gunConfig (id-3, at least 1).
			AllData.Add("1",new CYlevelbonusCell(1,2));
			AllData.Add("2",new CYlevelbonusCell(1,2));
			AllData.Add("3",new CYlevelbonusCell(1,2));
			AllData.Add("4",new CYlevelbonusCell(1,2));
			AllData.Add("5",new CYlevelbonusCell(2,2));
			AllData.Add("6",new CYlevelbonusCell(3,2));
			AllData.Add("7",new CYlevelbonusCell(4,2));
			AllData.Add("8",new CYlevelbonusCell(5,2));
			AllData.Add("9",new CYlevelbonusCell(6,2));
			AllData.Add("10",new CYlevelbonusCell(7,2));
			AllData.Add("11",new CYlevelbonusCell(8,3));
			AllData.Add("12",new CYlevelbonusCell(9,3));
			AllData.Add("13",new CYlevelbonusCell(10,3));
			AllData.Add("14",new CYlevelbonusCell(11,3));
			AllData.Add("15",new CYlevelbonusCell(12,3));
			AllData.Add("16",new CYlevelbonusCell(13,3));
			AllData.Add("17",new CYlevelbonusCell(14,3));
			AllData.Add("18",new CYlevelbonusCell(15,3));
			AllData.Add("19",new CYlevelbonusCell(16,3));
			AllData.Add("20",new CYlevelbonusCell(17,3));
			AllData.Add("21",new CYlevelbonusCell(18,4));
			AllData.Add("22",new CYlevelbonusCell(19,4));
			AllData.Add("23",new CYlevelbonusCell(20,4));
			AllData.Add("24",new CYlevelbonusCell(21,4));
			AllData.Add("25",new CYlevelbonusCell(22,4));
			AllData.Add("26",new CYlevelbonusCell(23,4));
			AllData.Add("27",new CYlevelbonusCell(24,4));
			AllData.Add("28",new CYlevelbonusCell(25,4));
			AllData.Add("29",new CYlevelbonusCell(26,4));
			AllData.Add("30",new CYlevelbonusCell(27,4));
			AllData.Add("31",new CYlevelbonusCell(28,5));
			AllData.Add("32",new CYlevelbonusCell(29,5));
			AllData.Add("33",new CYlevelbonusCell(30,5));
			AllData.Add("34",new CYlevelbonusCell(31,5));
			AllData.Add("35",new CYlevelbonusCell(32,5));
			AllData.Add("36",new CYlevelbonusCell(33,5));
			AllData.Add("37",new CYlevelbonusCell(34,5));
			AllData.Add("38",new CYlevelbonusCell(35,5));
			AllData.Add("39",new CYlevelbonusCell(36,5));
			AllData.Add("40",new CYlevelbonusCell(37,5));
		}
	}

/*===============config bean=========================*/
	public class CYlevelbonusCell
	{
		public readonly int man_level ;
		/// <summary>
		/// Steps up every ten rows: 2 for keys 1 to 10, 3 for 11 to 20, 4 for 21 to 30 and 5 for 31
		/// to 40.
		/// </summary>
		public readonly int money_mount ;
		public CYlevelbonusCell(int man_level,int money_mount)
		{
			this.man_level = man_level;
			this.money_mount = money_mount;
		}
	}
}
