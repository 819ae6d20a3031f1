/*
 * Builds one shared table of ten houses keyed "1" to "10", each with a name, a threshold level and
 * a sprite number. getCell returns null for other keys.
 */
using System.Collections.Generic;

//TABLE 房屋表
namespace Config{

	public class houseCell{
		public readonly string housename;
		/// <summary>
		/// Thresholds rise strictly from 0 for row 1 to 300 for row 10, so row 1 is met from the
		/// start.
		/// </summary>
		public readonly int level;
		/// <summary>
		/// Equals the row's key in every row.
		/// </summary>
		public readonly int resource;
		public houseCell(string housename, int level, int resource)
		{
			this.housename=housename;
			this.level=level;
			this.resource=resource;
		}
	}
	
	/// <summary>
	/// House table keyed "1" to "10"; a house is unlocked once iPassStage reaches its level.
	/// resource is the number of the sprite UIAtlas/buildings/NN.
	/// </summary>
	public class houseConfig{
		private static houseConfig _inst;
		public Dictionary<string, houseCell> AllData;

		/// <summary>
		/// Hand-kept at 10 and not checked against the rows added in InitData.
		/// </summary>
		public readonly int RowNum=10;

		private houseConfig(){}

		public static houseConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new houseConfig();
			_inst.InitData();
			return _inst;
		}

		public houseCell getCell(string key)
		{
			houseCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		/// <summary>
		/// Converts with ToString; 0 or 11 return null.
		/// </summary>
		public houseCell getCell(int key)
		{
			houseCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			AllData=new Dictionary<string,houseCell>();
			AllData.Add("1",new houseCell("茅草屋", 0, 1));
			AllData.Add("2",new houseCell("土坯房", 5, 2));
			AllData.Add("3",new houseCell("青砖瓦房", 15, 3));
			AllData.Add("4",new houseCell("农家小院", 30, 4));
			AllData.Add("5",new houseCell("四合院", 50, 5));
			AllData.Add("6",new houseCell("二层小楼", 80, 6));
			AllData.Add("7",new houseCell("深宅大院", 120, 7));
			AllData.Add("8",new houseCell("江南园林", 170, 8));
			AllData.Add("9",new houseCell("大府邸", 230, 9));
			AllData.Add("10",new houseCell("山水庄园", 300, 10));
		}
	}
}
