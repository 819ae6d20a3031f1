/*
 * Provides 24 rank rows in a lazily built singleton dictionary keyed "1" to "24"; getCell returns
 * a row, or null when the key is absent.
 */
using System.Collections.Generic;

//TABLE 封建官职表
namespace Config{

	/// <summary>
	/// All six values are readonly and assigned only by the constructor.
	/// </summary>
	public class positionCell{
		public readonly string positionname;
		public readonly int resource;
		public readonly int level;
		public readonly int cost;
		public readonly int require;
		public readonly int wife;
		public positionCell(string positionname, int resource, int level, int cost, int require, int wife)
		{
			this.positionname=positionname;
			this.resource=resource;
			this.level=level;
			this.cost=cost;
			this.require=require;
			this.wife=wife;
		}
	}
	
	public class positionConfig{
		private static positionConfig _inst;
		public Dictionary<string, positionCell> AllData;	



		/// <summary>
		/// Matches the 24 Add calls but is a separate constant.
		/// </summary>
		public readonly int RowNum=24;

		private positionConfig(){}

		public static positionConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new positionConfig();
			_inst.InitData();
			return _inst;
		}

		public positionCell getCell(string key)
		{
			positionCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		public positionCell getCell(int key)
		{
			positionCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			AllData=new Dictionary<string,positionCell>();			
			// resource equals the row key in every row; level runs 0, 1, 16, 44, 100 and then
			// rises by 60 each row up to 1240 at row 24.
			AllData.Add("1",new positionCell("乞丐", 1, 0, 1, 0, 0));			
			// wife alternates 0 and 1 from row 2 to row 15 and stays 1 from there to row 24.
			AllData.Add("2",new positionCell("穷书生", 2, 1, 1, 1, 0));			
			AllData.Add("3",new positionCell("童生", 3, 16, 2, 3, 1));			
			// cost climbs by one per row from 2 here to 9 at row 10, holds at 9 through row 13 and
			// at 10 from row 14; require stops rising at 7 from row 7 on.
			AllData.Add("4",new positionCell("秀才", 4, 44, 3, 4, 0));			
			AllData.Add("5",new positionCell("举人", 5, 100, 4, 5, 1));			
			AllData.Add("6",new positionCell("探花", 6, 160, 5, 6, 0));			
			AllData.Add("7",new positionCell("榜眼", 7, 220, 6, 7, 1));			
			AllData.Add("8",new positionCell("状元", 8, 280, 7, 7, 0));			
			AllData.Add("9",new positionCell("九品芝麻官", 9, 340, 8, 7, 1));			
			AllData.Add("10",new positionCell("八品侍郎", 10, 400, 9, 7, 0));			
			AllData.Add("11",new positionCell("七品县令", 11, 460, 9, 7, 1));			
			AllData.Add("12",new positionCell("六品太学博士", 12, 520, 9, 7, 0));			
			AllData.Add("13",new positionCell("五品翰林学士", 13, 580, 9, 7, 1));			
			AllData.Add("14",new positionCell("四品知府", 14, 640, 10, 7, 0));			
			AllData.Add("15",new positionCell("三品吏部尚书", 15, 700, 10, 7, 1));			
			AllData.Add("16",new positionCell("二品内阁学士", 16, 760, 10, 7, 1));			
			AllData.Add("17",new positionCell("一品大丞相", 17, 820, 10, 7, 1));			
			AllData.Add("18",new positionCell("宁远侯", 18, 880, 10, 7, 1));			
			AllData.Add("19",new positionCell("辅国公", 19, 940, 10, 7, 1));			
			AllData.Add("20",new positionCell("镇国公", 20, 1000, 10, 7, 1));			
			AllData.Add("21",new positionCell("郡王", 21, 1060, 10, 7, 1));			
			AllData.Add("22",new positionCell("亲王", 22, 1120, 10, 7, 1));			
			AllData.Add("23",new positionCell("皇上", 23, 1180, 10, 7, 1));			
			AllData.Add("24",new positionCell("太上皇", 24, 1240, 10, 7, 1));		
		}
	}
}
