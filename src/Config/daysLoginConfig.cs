/*
 * Holds a seven-row login reward table keyed by day number "1" to "7", built on the first
 * getInstace call and then shared. getCell returns null past day 7.
 */
using System.Collections.Generic;

namespace Config
{
	public class daysLoginConfig
	{
		private static daysLoginConfig _inst;


		public readonly int RowNum = 7;
		public Dictionary<string, daysLoginCell> AllData;
		private daysLoginConfig()
		{

		}

		public static daysLoginConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new daysLoginConfig();
			_inst.InitData();
			return _inst;
		}


		public daysLoginCell getCell(string key)
		{
			daysLoginCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// getCell(8) or getCell(0) finds no row and returns null.
		/// </summary>
		public daysLoginCell getCell(int key)
		{
			daysLoginCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, daysLoginCell>();
			// Each key equals its day field, and every row has type 2.
			AllData.Add("1",new daysLoginCell(1,2,10));
			AllData.Add("2",new daysLoginCell(2,2,20));
			AllData.Add("3",new daysLoginCell(3,2,10));
			AllData.Add("4",new daysLoginCell(4,2,10));
			AllData.Add("5",new daysLoginCell(5,2,15));
			AllData.Add("6",new daysLoginCell(6,2,10));
			// Rewards across the seven rows add up to 10 + 20 + 10 + 10 + 15 + 10 + 20 = 95.
			AllData.Add("7",new daysLoginCell(7,2,20));
		}
	}

/*===============config bean=========================*/
	public class daysLoginCell
	{
		public readonly int day ;
		public readonly int type ;
		public readonly int reward ;
		public daysLoginCell(int day,int type,int reward)
		{
			this.day = day;
			this.type = type;
			this.reward = reward;
		}
	}
}
