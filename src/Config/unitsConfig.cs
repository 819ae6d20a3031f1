/*
 * Builds one shared table of 31 unit suffixes keyed "0" to "30", where row n stands for a factor
 * of 1000 to the power n. For example, a mantissa of 1.5 with unit 2 reads as "1.5" followed by
 * row 2's "M", that is 1,500,000. After "T" in row 4, rows 5 to 30 run through two-letter suffixes
 * from "aa" to "az" in alphabet order. Units above 30 have no row, so getCell returns null for
 * them.
 */
using System.Collections.Generic;

namespace Config
{
	/// <summary>
	/// Number suffix per power of 1000, keys "0" upward: row n stands for x1000^n.
	/// </summary>
	public class unitsConfig
	{
		private static unitsConfig _inst;


		/// <summary>
		/// One row per key from 0 to 30 inclusive, so the count is 31.
		/// </summary>
		public readonly int RowNum = 31;
		public Dictionary<string, unitsCell> AllData;
		private unitsConfig()
		{

		}

		public static unitsConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new unitsConfig();
			_inst.InitData();
			return _inst;
		}


		public unitsCell getCell(string key)
		{
			unitsCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// Takes the unit number directly; 31 or a negative value returns null.
		/// </summary>
		public unitsCell getCell(int key)
		{
			unitsCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, unitsCell>();
			AllData.Add("0",new unitsCell(""));
			AllData.Add("1",new unitsCell("K"));
			AllData.Add("2",new unitsCell("M"));
			AllData.Add("3",new unitsCell("B"));
			AllData.Add("4",new unitsCell("T"));
			AllData.Add("5",new unitsCell("aa"));
			AllData.Add("6",new unitsCell("ab"));
			AllData.Add("7",new unitsCell("ac"));
			AllData.Add("8",new unitsCell("ad"));
			AllData.Add("9",new unitsCell("ae"));
			AllData.Add("10",new unitsCell("af"));
			AllData.Add("11",new unitsCell("ag"));
			AllData.Add("12",new unitsCell("ah"));
			AllData.Add("13",new unitsCell("ai"));
			AllData.Add("14",new unitsCell("aj"));
			AllData.Add("15",new unitsCell("ak"));
			AllData.Add("16",new unitsCell("al"));
			AllData.Add("17",new unitsCell("am"));
			AllData.Add("18",new unitsCell("an"));
			AllData.Add("19",new unitsCell("ao"));
			AllData.Add("20",new unitsCell("ap"));
			AllData.Add("21",new unitsCell("aq"));
			AllData.Add("22",new unitsCell("ar"));
			AllData.Add("23",new unitsCell("as"));
			AllData.Add("24",new unitsCell("at"));
			AllData.Add("25",new unitsCell("au"));
			AllData.Add("26",new unitsCell("av"));
			AllData.Add("27",new unitsCell("aw"));
			AllData.Add("28",new unitsCell("ax"));
			AllData.Add("29",new unitsCell("ay"));
			AllData.Add("30",new unitsCell("az"));
		}
	}

/*===============config bean=========================*/
	public class unitsCell
	{
		public readonly string unit ;
		public unitsCell(string unit)
		{
			this.unit = unit;
		}
	}
}
