/*
 * Builds one shared six-row table keyed "100" to "105". The weights 40, 20, 20, 10, 6 and 4 add up
 * to 100, so row "100" carries 40 of every 100.
 */
using System.Collections.Generic;

//TABLE 老虎机表
namespace Config{

	public class slotCell{
		/// <summary>
		/// Lower weights go with larger num: weight 4 has num 5, and weight 20 has num 1.
		/// </summary>
		public readonly int weight;
		public readonly int type;
		public readonly int slotImg;
		/// <summary>
		/// 11 for every type 1 row, 12 for every type 2 row and 0 for the blank row.
		/// </summary>
		public readonly int bonusImg;
		public readonly int num;
		public slotCell(int weight, int type, int slotImg, int bonusImg, int num)
		{
			this.weight=weight;
			this.type=type;
			this.slotImg=slotImg;
			this.bonusImg=bonusImg;
			this.num=num;
		}
	}
	
	/// <summary>
	/// Slot machine table keyed "100" upward. type -1 is a blank, 1 gives stamina, 2 gives slot coins;
	/// slotImg and bonusImg are sprite numbers under UIAtlas/slot/.
	/// </summary>
	public class slotConfig{
		private static slotConfig _inst;
		public Dictionary<string, slotCell> AllData;

		public readonly int RowNum=6;

		private slotConfig(){}

		public static slotConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new slotConfig();
			_inst.InitData();
			return _inst;
		}

		public slotCell getCell(string key)
		{
			slotCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		/// <summary>
		/// Rows start at 100, so keys 0 to 99 return null.
		/// </summary>
		public slotCell getCell(int key)
		{
			slotCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			AllData=new Dictionary<string,slotCell>();
			AllData.Add("100",new slotCell(40, -1, 0, 0, 0));
			AllData.Add("101",new slotCell(20, 1, 1, 11, 1));
			AllData.Add("102",new slotCell(20, 2, 2, 12, 1));
			AllData.Add("103",new slotCell(10, 1, 3, 11, 3));
			AllData.Add("104",new slotCell(6, 2, 4, 12, 3));
			AllData.Add("105",new slotCell(4, 1, 5, 11, 5));
		}
	}
}
