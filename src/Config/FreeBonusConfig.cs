/*
 * Holds a two-row free bonus table that is built on the first getInstace call and shared from then
 * on. Rows are fetched with getCell, which returns null for any key other than "0" or "1".
 */
using System.Collections.Generic;

namespace Config
{
	public class FreeBonusConfig
	{
		private static FreeBonusConfig _inst;


		public readonly int RowNum = 2;
		public Dictionary<string, FreeBonusCell> AllData;
		private FreeBonusConfig()
		{

		}

		public static FreeBonusConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new FreeBonusConfig();
			// InitData runs only here, so AllData is null until the first getInstace call.
			_inst.InitData();
			return _inst;
		}


		public FreeBonusCell getCell(string key)
		{
			FreeBonusCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// Keys here start at 0 while the type field starts at 1, so getCell(1) returns the row
		/// whose type is 2.
		/// </summary>
		public FreeBonusCell getCell(int key)
		{
			FreeBonusCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, FreeBonusCell>();
			// Both rows carry weight 10, so whatever draws between them by weight gives each an
			// even share.
			AllData.Add("0",new FreeBonusCell(1,60,10,"spin_speedup","60秒内收益翻五倍"));
			AllData.Add("1",new FreeBonusCell(2,4,10,"spin_freeegun","立刻获得4名角色"));
		}
	}

/*===============config bean=========================*/
	public class FreeBonusCell
	{
		public readonly int type ;
		public readonly int num ;
		public readonly int weight ;
		public readonly string iconname ;
		public readonly string desc ;
		public FreeBonusCell(int type,int num,int weight,string iconname,string desc)
		{
			this.type = type;
			this.num = num;
			this.weight = weight;
			this.iconname = iconname;
			this.desc = desc;
		}
	}
}
