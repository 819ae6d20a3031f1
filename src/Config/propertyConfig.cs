/*
 * Serves seven item names from a singleton dictionary built on the first getInstace call and keyed
 * "1" to "7"; getCell with a string or int returns the row or null.
 */
using System.Collections.Generic;

//TABLE 道具表
namespace Config{

	public class propertyCell{
		public readonly string name;
		public propertyCell(string name)
		{
			this.name=name;
		}
	}
	
	public class propertyConfig{
		private static propertyConfig _inst;
		public Dictionary<string, propertyCell> AllData;	



		/// <summary>
		/// Equal to the seven entries InitData adds; not derived from AllData, so both must change
		/// together.
		/// </summary>
		public readonly int RowNum=7;

		private propertyConfig(){}

		public static propertyConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new propertyConfig();
			_inst.InitData();
			return _inst;
		}

		public propertyCell getCell(string key)
		{
			propertyCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		public propertyCell getCell(int key)
		{
			propertyCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		/// <summary>
		/// Called once from getInstace; replaces AllData before the instance is handed out.
		/// </summary>
		private void InitData()
		{
			AllData=new Dictionary<string,propertyCell>();			
			AllData.Add("1",new propertyCell("白萝卜"));			
			AllData.Add("2",new propertyCell("长茄子"));			
			AllData.Add("3",new propertyCell("黄瓜"));			
			AllData.Add("4",new propertyCell("西红柿"));			
			AllData.Add("5",new propertyCell("帽子"));			
			AllData.Add("6",new propertyCell("藏书"));			
			AllData.Add("7",new propertyCell("毛笔"));		
		}
	}
}
