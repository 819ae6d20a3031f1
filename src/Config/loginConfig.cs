/*
 * Holds seven reward rows in a lazily built singleton dictionary keyed "1" to "7", read through
 * getCell with a string or int key.
 */
using System.Collections.Generic;

namespace Config{

	public class loginCell{
		public readonly int type;
		public readonly int num;
		public readonly string icon;
		public loginCell(int type, int num, string icon)
		{
			this.type=type;
			this.num=num;
			this.icon=icon;
		}
	}
	
	public class loginConfig{
		private static loginConfig _inst;
		public Dictionary<string, loginCell> AllData;	



		/// <summary>
		/// Fixed at 7, matching the Add calls in InitData; it is not computed from AllData.
		/// </summary>
		public readonly int RowNum=7;

		private loginConfig(){}

		public static loginConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new loginConfig();
			_inst.InitData();
			return _inst;
		}

		public loginCell getCell(string key)
		{
			loginCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		public loginCell getCell(int key)
		{
			loginCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			AllData=new Dictionary<string,loginCell>();			
			// In every row, type 2 goes with icon cy_coins and type 1 with cy_energy, and the rows
			// alternate between them. num runs 2,1,3,1, then rows 5 to 7 repeat rows 1 to 3.
			AllData.Add("1",new loginCell(2, 2, "cy_coins"));			
			AllData.Add("2",new loginCell(1, 1, "cy_energy"));			
			AllData.Add("3",new loginCell(2, 3, "cy_coins"));			
			AllData.Add("4",new loginCell(1, 1, "cy_energy"));			
			AllData.Add("5",new loginCell(2, 2, "cy_coins"));			
			AllData.Add("6",new loginCell(1, 1, "cy_energy"));			
			AllData.Add("7",new loginCell(2, 3, "cy_coins"));		
		}
	}
}
