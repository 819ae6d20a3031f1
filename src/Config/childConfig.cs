/*
 * Holds ten character rows keyed "100" to "109", each with an img code, a display name, a type and
 * a gentle value. The table is built on the first getInstace call, shared after that, and read
 * with getCell, which returns null for unknown keys.
 */
using System.Collections.Generic;

namespace Config
{
	public class childConfig
	{
		private static childConfig _inst;


		/// <summary>
		/// Ten rows are added, keys 100 through 109.
		/// </summary>
		public readonly int RowNum = 10;
		public Dictionary<string, childCell> AllData;
		private childConfig()
		{

		}

		public static childConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new childConfig();
			_inst.InitData();
			return _inst;
		}


		public childCell getCell(string key)
		{
			childCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// getCell(105) looks up "105" and returns the row whose img is "06".
		/// </summary>
		public childCell getCell(int key)
		{
			childCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, childCell>();
			// The img string is zero-padded and equals key minus 99: key 100 gives "01" and key
			// 109 gives "10".
			AllData.Add("100",new childCell("01","聪聪",2,2));
			AllData.Add("101",new childCell("02","二狗",1,1));
			AllData.Add("102",new childCell("03","三顺子",1,1));
			AllData.Add("103",new childCell("04","小明",1,1));
			AllData.Add("104",new childCell("05","乐乐",2,1));
			AllData.Add("105",new childCell("06","小杰",1,2));
			AllData.Add("106",new childCell("07","格林",2,2));
			AllData.Add("107",new childCell("08","小美",1,2));
			AllData.Add("108",new childCell("09","豆豆",1,1));
			AllData.Add("109",new childCell("10","狗剩",1,2));
		}
	}

/*===============config bean=========================*/
	public class childCell
	{
		public readonly string img ;
		public readonly string name ;
		public readonly int type ;
		/// <summary>
		/// Every row stores 1 or 2 here, and also in type.
		/// </summary>
		public readonly int gentle ;
		public childCell(string img,string name,int type,int gentle)
		{
			this.img = img;
			this.name = name;
			this.type = type;
			this.gentle = gentle;
		}
	}
}
