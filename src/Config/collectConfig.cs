/*
 * Holds nine collection rows keyed "1" to "9", built on the first getInstace call and then shared.
 * Each row names a set of ids in needFish and a bonus given by bonus_type and bonus_value. getCell
 * returns null for keys outside "1" to "9".
 */
using System.Collections.Generic;

namespace Config
{
	public class collectConfig
	{
		private static collectConfig _inst;


		/// <summary>
		/// Matches the nine rows added in InitData.
		/// </summary>
		public readonly int RowNum = 9;
		public Dictionary<string, collectCell> AllData;
		private collectConfig()
		{

		}

		public static collectConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new collectConfig();
			_inst.InitData();
			return _inst;
		}


		public collectCell getCell(string key)
		{
			collectCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		public collectCell getCell(int key)
		{
			collectCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, collectCell>();
			// needFish is a comma-separated list kept as one string, such as "1,2,3"; nothing here
			// splits it, so callers have to parse it into ids.
			AllData.Add("1",new collectCell("collet_title1",1,0.01f,"1,2,3","Rookie"));
			AllData.Add("2",new collectCell("collet_title2",1,0.01f,"4,5,6","With full force"));
			AllData.Add("3",new collectCell("collet_title3",1,0.01f,"7,12,17","Charge"));
			// In every row bonus_type 1 goes with 0.01 and bonus_type 2 goes with 0.025.
			AllData.Add("4",new collectCell("collet_title4",2,0.025f,"9,10,11","Strong impact"));
			AllData.Add("5",new collectCell("collet_title5",2,0.025f,"13,14,15","No flicker"));
			AllData.Add("6",new collectCell("collet_title6",1,0.01f,"20,21,22","Raptor squad"));
			AllData.Add("7",new collectCell("collet_title7",2,0.025f,"29,30,31","Heavy armed"));
			AllData.Add("8",new collectCell("collet_title8",1,0.01f,"32,33,34","Gunshot rain"));
			AllData.Add("9",new collectCell("collet_title9",2,0.025f,"35,36,37","Gun god"));
		}
	}

/*===============config bean=========================*/
	public class collectCell
	{
		/// <summary>
		/// Holds a key such as "collet_title1", while name_en holds English text.
		/// </summary>
		public readonly string name ;
		public readonly int bonus_type ;
		public readonly float bonus_value ;
		public readonly string needFish ;
		public readonly string name_en ;
		public collectCell(string name,int bonus_type,float bonus_value,string needFish,string name_en)
		{
			this.name = name;
			this.bonus_type = bonus_type;
			this.bonus_value = bonus_value;
			this.needFish = needFish;
			this.name_en = name_en;
		}
	}
}
