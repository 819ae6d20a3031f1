/*
 * Keeps nine bands, each a min_time to max_time span with a revenue_multiple, in a singleton
 * dictionary keyed "1" to "9" and returned by getCell, null on a miss.
 */
using System.Collections.Generic;

//TABLE 离线表
namespace Config{

	public class offlineCell{
		public readonly int min_time;
		public readonly int max_time;
		public readonly int revenue_multiple;
		public offlineCell(int min_time, int max_time, int revenue_multiple)
		{
			this.min_time=min_time;
			this.max_time=max_time;
			this.revenue_multiple=revenue_multiple;
		}
	}
	
	public class offlineConfig{
		private static offlineConfig _inst;
		public Dictionary<string, offlineCell> AllData;	



		public readonly int RowNum=9;

		private offlineConfig(){}

		public static offlineConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new offlineConfig();
			_inst.InitData();
			return _inst;
		}

		public offlineCell getCell(string key)
		{
			offlineCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		public offlineCell getCell(int key)
		{
			offlineCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			AllData=new Dictionary<string,offlineCell>();			
			// Bands are contiguous: each max_time equals the next min_time, covering 0 to 1440
			// with no gaps, while revenue_multiple falls from 50 to 1. Finding the band for a
			// duration means scanning the rows, and which side of a shared boundary such as 60
			// applies is left to the caller.
			AllData.Add("1",new offlineCell(0, 60, 50));			
			AllData.Add("2",new offlineCell(60, 120, 30));			
			AllData.Add("3",new offlineCell(120, 180, 20));			
			AllData.Add("4",new offlineCell(180, 240, 15));			
			AllData.Add("5",new offlineCell(240, 300, 10));			
			AllData.Add("6",new offlineCell(300, 360, 5));			
			AllData.Add("7",new offlineCell(360, 420, 3));			
			AllData.Add("8",new offlineCell(420, 480, 2));			
			AllData.Add("9",new offlineCell(480, 1440, 1));		
		}
	}
}
