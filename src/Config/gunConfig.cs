/*
 * Holds a shared 40-row gun table keyed "1" to "40", built on the first getInstace call and read
 * through getCell, which returns null for missing keys. Large amounts are stored as a float
 * mantissa with an int unit. In every row the mantissa stays at or above 1 and below 1000: row 3's
 * price is 625 with unit 0, and row 4's price is 1.56 with unit 1, that is 1560. Several columns
 * follow fixed steps by key, so new rows have to keep those patterns.
 */
using System.Collections.Generic;

namespace Config
{
	/// <summary>
	/// Gun (character) table, one row per merge level, keys "1" to "40" (merging stops at 40).
	/// Money columns are a mantissa and a unit, worth mantissa x 1000^unit (PowerUpMgr.getMoneydata).
	/// </summary>
	public class gunConfig
	{
		private static gunConfig _inst;


		/// <summary>
		/// Hand-kept row count; it is not checked against AllData.Count.
		/// </summary>
		public readonly int RowNum = 40;
		public Dictionary<string, gunCell> AllData;
		private gunConfig()
		{

		}

		/// <summary>
		/// The first call builds and fills the table, and later calls return the same instance.
		/// </summary>
		public static gunConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new gunConfig();
			_inst.InitData();
			return _inst;
		}


		public gunCell getCell(string key)
		{
			gunCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// Uses key.ToString(), so 40 reads row "40" and 41 returns null.
		/// </summary>
		public gunCell getCell(int key)
		{
			gunCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, gunCell>();
			// Per level: price x2.5, earning (per second) x2.25. locklv = id-3 (at least 1), so locklv+1 <= 40.
			// bonusfish_level = locklv-1 from id 5 (-1 before). sharebonus = 300 s of this level's earning.
			AllData.Add("1",new gunCell("书童",1,100f,0,1.07f,2f,0,2f,1,-1,6,600f,0,5));
			AllData.Add("2",new gunCell("牧童",1,250f,0,1.07f,4f,0,2f,2,-1,7,1.35f,1,5));
			AllData.Add("3",new gunCell("樵夫",1,625f,0,1.07f,10f,0,2f,3,-1,8,3.04f,1,5));
			AllData.Add("4",new gunCell("渔翁",1,1.56f,1,1.07f,23f,0,2f,4,-1,9,6.83f,1,5));
			AllData.Add("5",new gunCell("货郎",2,3.91f,1,1.07f,51f,0,2f,5,1,10,15.4f,1,5));
			AllData.Add("6",new gunCell("铁匠",3,9.77f,1,1.07f,115f,0,2f,6,2,11,34.6f,1,5));
			AllData.Add("7",new gunCell("木匠",4,24.4f,1,1.07f,259f,0,2f,7,3,12,77.8f,1,5));
			AllData.Add("8",new gunCell("药童",5,61f,1,1.07f,584f,0,2f,8,4,13,175f,1,5));
			AllData.Add("9",new gunCell("郎中",6,153f,1,1.07f,1.31f,1,2f,9,5,14,394f,1,5));
			AllData.Add("10",new gunCell("账房",7,381f,1,1.07f,2.96f,1,2f,10,6,15,887f,1,5));
			AllData.Add("11",new gunCell("私塾先生",8,954f,1,1.07f,6.65f,1,3f,11,7,16,2f,2,10));
			AllData.Add("12",new gunCell("说书人",9,2.38f,2,1.07f,15f,1,3f,12,8,17,4.49f,2,10));
			AllData.Add("13",new gunCell("镖师",10,5.96f,2,1.07f,33.7f,1,3f,13,9,18,10.1f,2,10));
			AllData.Add("14",new gunCell("捕快",11,14.9f,2,1.07f,75.8f,1,3f,14,10,19,22.7f,2,10));
			AllData.Add("15",new gunCell("捕头",12,37.3f,2,1.07f,170f,1,3f,15,11,20,51.1f,2,10));
			AllData.Add("16",new gunCell("师爷",13,93.1f,2,1.07f,384f,1,3f,16,12,21,115f,2,10));
			AllData.Add("17",new gunCell("主簿",14,233f,2,1.07f,863f,1,3f,17,13,22,259f,2,10));
			AllData.Add("18",new gunCell("县丞",15,582f,2,1.07f,1.94f,2,3f,18,14,23,582f,2,10));
			AllData.Add("19",new gunCell("县令",16,1.46f,3,1.07f,4.37f,2,3f,19,15,24,1.31f,3,10));
			AllData.Add("20",new gunCell("知州",17,3.64f,3,1.07f,9.83f,2,3f,20,16,25,2.95f,3,10));
			AllData.Add("21",new gunCell("知府",18,9.09f,3,1.07f,22.1f,2,4f,21,17,26,6.63f,3,15));
			AllData.Add("22",new gunCell("道台",19,22.7f,3,1.07f,49.8f,2,4f,22,18,27,14.9f,3,15));
			AllData.Add("23",new gunCell("按察使",20,56.8f,3,1.07f,112f,2,4f,23,19,28,33.6f,3,15));
			AllData.Add("24",new gunCell("布政使",21,142f,3,1.07f,252f,2,4f,24,20,29,75.6f,3,15));
			AllData.Add("25",new gunCell("巡抚",22,355f,3,1.07f,567f,2,4f,25,21,30,170f,3,15));
			AllData.Add("26",new gunCell("总督",23,888f,3,1.07f,1.28f,3,4f,26,22,31,383f,3,15));
			AllData.Add("27",new gunCell("侍郎",24,2.22f,4,1.07f,2.87f,3,4f,27,23,32,861f,3,15));
			AllData.Add("28",new gunCell("尚书",25,5.55f,4,1.07f,6.46f,3,4f,28,24,33,1.94f,4,15));
			AllData.Add("29",new gunCell("大学士",26,13.9f,4,1.07f,14.5f,3,4f,29,25,34,4.36f,4,15));
			AllData.Add("30",new gunCell("太傅",27,34.7f,4,1.07f,32.7f,3,4f,30,26,35,9.8f,4,15));
			AllData.Add("31",new gunCell("太师",28,86.7f,4,1.07f,73.5f,3,5f,31,27,36,22.1f,4,20));
			AllData.Add("32",new gunCell("丞相",29,217f,4,1.07f,165f,3,5f,32,28,37,49.6f,4,20));
			AllData.Add("33",new gunCell("将军",30,542f,4,1.07f,372f,3,5f,33,29,38,112f,4,20));
			AllData.Add("34",new gunCell("大将军",31,1.36f,5,1.07f,838f,3,5f,34,30,39,251f,4,20));
			AllData.Add("35",new gunCell("元帅",32,3.39f,5,1.07f,1.88f,4,5f,35,31,40,565f,4,20));
			AllData.Add("36",new gunCell("侯爷",33,8.47f,5,1.07f,4.24f,4,5f,36,32,41,1.27f,5,20));
			AllData.Add("37",new gunCell("国公",34,21.2f,5,1.07f,9.54f,4,5f,37,33,42,2.86f,5,20));
			AllData.Add("38",new gunCell("郡王",35,52.9f,5,1.07f,21.5f,4,5f,38,34,43,6.44f,5,20));
			AllData.Add("39",new gunCell("亲王",36,132f,5,1.07f,48.3f,4,5f,39,35,44,14.5f,5,20));
			AllData.Add("40",new gunCell("天子",37,331f,5,1.07f,109f,4,5f,40,36,45,32.6f,5,20));
		}
	}

/*===============config bean=========================*/
	public class gunCell
	{
		/// <summary>
		/// Display text only; rows are found by their numeric key, never by name.
		/// </summary>
		public readonly string name ;
		public readonly int locklv ;
		/// <summary>
		/// A mantissa below 1000, paired with priceunit; row 12's 2.38 with unit 2 stands for
		/// 2,380,000.
		/// </summary>
		public readonly float price ;
		public readonly int priceunit ;
		/// <summary>
		/// 1.07 in every row.
		/// </summary>
		public readonly float priceplus ;
		public readonly float earning ;
		public readonly int earningunit ;
		/// <summary>
		/// 2 for keys 1 to 10, 3 for 11 to 20, 4 for 21 to 30 and 5 for 31 to 40.
		/// </summary>
		public readonly float circletime ;
		/// <summary>
		/// Equals the row's own key in every row.
		/// </summary>
		public readonly int merge_exp ;
		public readonly int bonusfish_level ;
		/// <summary>
		/// Always the key plus 5, so 6 for row 1 and 45 for row 40.
		/// </summary>
		public readonly int diamondprice ;
		public readonly float sharebonus ;
		public readonly int sharebonusunit ;
		/// <summary>
		/// Steps with circletime's blocks of ten: 5, 10, 15 and then 20.
		/// </summary>
		public readonly int sharebonus02 ;
		public gunCell(string name,int locklv,float price,int priceunit,float priceplus,float earning,int earningunit,float circletime,int merge_exp,int bonusfish_level,int diamondprice,float sharebonus,int sharebonusunit,int sharebonus02)
		{
			this.name = name;
			this.locklv = locklv;
			this.price = price;
			this.priceunit = priceunit;
			this.priceplus = priceplus;
			this.earning = earning;
			this.earningunit = earningunit;
			this.circletime = circletime;
			this.merge_exp = merge_exp;
			this.bonusfish_level = bonusfish_level;
			this.diamondprice = diamondprice;
			this.sharebonus = sharebonus;
			this.sharebonusunit = sharebonusunit;
			this.sharebonus02 = sharebonus02;
		}
	}
}
