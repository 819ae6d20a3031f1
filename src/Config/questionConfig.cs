/*
 * Holds six questions, each with three answer strings, in a singleton dictionary keyed "100" to
 * "105" and read through getCell.
 */
using System.Collections.Generic;

//TABLE 提问表
namespace Config{

	/// <summary>
	/// One question and its three possible replies, stored in the order answer01, answer02,
	/// answer03.
	/// </summary>
	public class questionCell{
		public readonly string text;
		public readonly string answer01;
		public readonly string answer02;
		public readonly string answer03;
		public questionCell(string text, string answer01, string answer02, string answer03)
		{
			this.text=text;
			this.answer01=answer01;
			this.answer02=answer02;
			this.answer03=answer03;
		}
	}
	
	public class questionConfig{
		private static questionConfig _inst;
		public Dictionary<string, questionCell> AllData;	



		public readonly int RowNum=6;

		private questionConfig(){}

		public static questionConfig getInstace()
		{
			if(_inst != null)
				return _inst;
			_inst = new questionConfig();
			_inst.InitData();
			return _inst;
		}

		public questionCell getCell(string key)
		{
			questionCell _cell=null;
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		/// <summary>
		/// Keys start at 100, not 1: getCell(100) returns the first question, while getCell(0)
		/// through getCell(99) return null.
		/// </summary>
		public questionCell getCell(int key)
		{
			questionCell _cell=null;
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			AllData=new Dictionary<string,questionCell>();			
			// Each Add places the question text first, then the three answers; reordering the
			// constructor arguments would shift replies between answer fields.
			AllData.Add("100",new questionCell("亲爱的，我若是和你妈掉水里你会先救谁？", "当然是你啦", "当然救我妈", "滚一边去"));			
			AllData.Add("101",new questionCell("亲爱的，能不能借给我表叔100两银子？", "可以可以，你说啥都行", "做什么美梦呢", "滚一边去"));			
			AllData.Add("102",new questionCell("亲爱的，咱家那瓦房卖掉给我买胭脂水粉吧", "么么哒，听宝宝的", "不 可 能", "玩蛋去"));			
			AllData.Add("103",new questionCell("亲爱的，今天该你洗碗了", "好嘞", "你去吧", "玩蛋去"));			
			AllData.Add("104",new questionCell("夫君，我今天做的这盘羊下水炒猪大肠好吃吗", "太好吃了", "呕", "滚一边去"));			
			AllData.Add("105",new questionCell("夫君，我今天不小心多花了三千两银子买了新衣服", "买的好", "败家老娘们", "玩蛋去"));		
		}
	}
}
