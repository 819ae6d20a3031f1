/*
 * Builds a keyed table of four livestock names on first access and serves it from one shared
 * instance. getInstace creates the instance and fills AllData through InitData once. Both getCell
 * overloads then read from that dictionary and return null for keys it lacks.
 */
using System.Collections.Generic;

//TABLE 牲畜表
namespace Config{

	public class livestockCell{
		public readonly string name;
		public livestockCell(string name)
		{
			this.name=name;
		}
	}
	
	public class livestockConfig{
		private static livestockConfig _inst;
		public Dictionary<string, livestockCell> AllData;	



		public readonly int RowNum=4;

		private livestockConfig(){}

		public static livestockConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new livestockConfig();
			_inst.InitData();
			return _inst;
		}

		public livestockCell getCell(string key)
		{
			livestockCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		public livestockCell getCell(int key)
		{
			livestockCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			AllData=new Dictionary<string,livestockCell>();			
			// Keys are the strings "1" to "4", so getCell(1) and getCell("1") reach the same row.
			AllData.Add("1",new livestockCell("奶牛"));			
			AllData.Add("2",new livestockCell("大青牛"));			
			AllData.Add("3",new livestockCell("牛犊小黄"));			
			AllData.Add("4",new livestockCell("大黄牛"));		
		}
	}
}
