/*
 * Builds a fixed table of eleven wifeCell entries, each holding an image code, a name and a type,
 * keyed by the strings "100" through "110". The table is built once, on the first getInstace call,
 * and every later call reuses it. Both getCell overloads return the matching cell, or null when
 * the key is absent.
 */
using System.Collections.Generic;
namespace Config{
	public class wifeConfig {
		public readonly int RowNum = 11;
		public Dictionary <string, wifeCell> AllData;
		static wifeConfig _inst;
		wifeConfig() {
		}
		public static wifeConfig getInstace() {
			if (_inst != null)
				return _inst;
			_inst = new wifeConfig ();
			_inst.InitData();
			return _inst;
		}

		public wifeCell getCell(string key)
		{
			wifeCell res = null;
			AllData.TryGetValue(key, out res);

			return res;
		}

		public wifeCell getCell(int key)
		{
			wifeCell res = null;
			// The int is turned into its decimal text, so getCell(105) finds the same "105" entry
			// as getCell("105").
			AllData.TryGetValue(key.ToString(), out res);

			return res;
		}
		private void InitData() {
			AllData = new Dictionary <string, wifeCell>(); 
			AllData.Add("100",new wifeCell("01", "如花", 1));
			AllData.Add("101",new wifeCell("02", "小红", 1));
			AllData.Add("102",new wifeCell("03", "周美丽", 1));
			AllData.Add("103",new wifeCell("04", "香香", 2));
			AllData.Add("104",new wifeCell("05", "嬛嬛", 2));
			AllData.Add("105",new wifeCell("06", "昭君", 2));
			AllData.Add("106",new wifeCell("07", "璎珞", 2));
			AllData.Add("107",new wifeCell("08", "苏菲", 2));
			AllData.Add("108",new wifeCell("09", "颖儿", 2));
			AllData.Add("109",new wifeCell("10", "小双", 2));
			AllData.Add("110",new wifeCell("11", "慧怡", 2));
		}

	}
	public class wifeCell {
		public readonly string img;
		public readonly string name;
		public readonly int type;
		public wifeCell(string img, string name, int type) {
			this.img = img;
			this.name = name;
			this.type = type;
		}
	}
}
