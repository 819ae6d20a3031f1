using System.Collections.Generic;

namespace Config
{
	/// <summary>
	/// Power-up table, keys "1" to "7" = PowerUpMgr.PowerUpEnum + 1. Buff = powermount x level;
	/// the next level costs powerupmoney x powerupmoneytime^level.
	/// </summary>
	public class gunpowerupConfig
	{
		private static gunpowerupConfig _inst;


		public readonly int RowNum = 7;
		public Dictionary<string, gunpowerupCell> AllData;
		private gunpowerupConfig()
		{

		}

		public static gunpowerupConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new gunpowerupConfig();
			_inst.InitData();
			return _inst;
		}


		public gunpowerupCell getCell(string key)
		{
			gunpowerupCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		public gunpowerupCell getCell(int key)
		{
			gunpowerupCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, gunpowerupCell>();
			// 1 shop discount, 2 earnings, 3 free-drop interval (negative: UIMainMenu multiplies the interval
			// by 1+buff), 4 and 5 spare, 6 offline earnings, 7 speed-up duration.
			AllData.Add("1",new gunpowerupCell(0.01f,"50000",1.8f));
			AllData.Add("2",new gunpowerupCell(0.05f,"20000",1.6f));
			AllData.Add("3",new gunpowerupCell(-0.02f,"30000",1.7f));
			AllData.Add("4",new gunpowerupCell(0.05f,"40000",1.7f));
			AllData.Add("5",new gunpowerupCell(0.05f,"40000",1.7f));
			AllData.Add("6",new gunpowerupCell(0.1f,"60000",1.8f));
			AllData.Add("7",new gunpowerupCell(0.1f,"80000",1.9f));
		}
	}

/*===============config bean=========================*/
	public class gunpowerupCell
	{
		public readonly float powermount ;
		public readonly string powerupmoney ;
		public readonly float powerupmoneytime ;
		public gunpowerupCell(float powermount,string powerupmoney,float powerupmoneytime)
		{
			this.powermount = powermount;
			this.powerupmoney = powerupmoney;
			this.powerupmoneytime = powerupmoneytime;
		}
	}
}
