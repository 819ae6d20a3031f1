/*
 * Builds a lazily created, process-wide table of judge case types keyed by string id, filled once
 * by InitData on the first getInstace call. Lookups go through getCell, which returns null for an
 * unknown key instead of throwing. Each judgeTypeCell row is an immutable set of prompt texts,
 * reward numbers and comma-separated name lists.
 */
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// 策划给制作
	/// </summary>
	public class judgeTypeConfig
	{
		private static judgeTypeConfig _inst;
		public Dictionary<string, judgeTypeCell> AllData;
		public readonly int RowNum = 3;

		private judgeTypeConfig() { }
		public static judgeTypeConfig getInstace()
		{
			// Later calls return the same instance, so InitData runs only once per process and any
			// edits to the public AllData stay visible to every later caller.
			if (_inst != null)	return _inst;

			_inst = new judgeTypeConfig();
			_inst.InitData();

			return _inst;
		}

		public judgeTypeCell getCell(string key)
		{
			judgeTypeCell cell = null;
			AllData.TryGetValue(key, out cell);

			return cell;
		}

		/// <summary>
		/// The int overload turns the key into its decimal text, so 101 finds the entry stored as
		/// "101".
		/// </summary>
		public judgeTypeCell getCell(int key)
		{
			judgeTypeCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);

			return cell;
		}
		private void InitData()
		{
			AllData = new Dictionary<string, judgeTypeCell>();
			// Title and dialog texts carry %1s and %2s markers, which string.Format does not
			// replace; man01 and man02 hold comma-separated name lists.
			AllData.Add("100", new judgeTypeCell("孩子是谁的", 1, "允许%1s休妻吗？", "胡说八道！这孩子明明是你的", "此案容后再议，退堂", "……看着的确不太像，准了！", 1, 1, "王刚,狗剩,吴老二,李二柱,赵富贵,来福,爱国,虎子,刘发财,二愣子,周二黑,梁铁蛋", "春艳,红梅,淑芬,梅花,不点儿,小红,秋莲,美君,春苗,丽丽,艳秋,秀花,玉红,雪莲", "大老爷，我怀疑孩子不是我亲生骨肉！容小民休妻"));
			AllData.Add("101", new judgeTypeCell("牲畜是谁的", 2, "牲畜是%1s的吗？", "是的，一目了然", "不知道呀", "明显不是，胡搅蛮缠！", 1, 1, "周员外,吴举人,宁财神,王永福,李劳保", "王刚,狗剩,吴老二,李二柱,赵富贵,来福,爱国,虎子,刘发财,二愣子,周二黑,梁铁蛋", "大老爷，我怀疑%1s偷了我的%2s！请重判！"));
			AllData.Add("102", new judgeTypeCell("东西被盗", 3, "%1s偷他的%2s了吗？", "看样子就是他偷了东西", "午饭吃什么呢？", "肯定没有偷", 1, 1, "周员外,吴举人,宁财神,王永福,李劳保", "王刚,狗剩,吴老二,李二柱,赵富贵,来福,爱国,虎子,刘发财,二愣子,周二黑,梁铁蛋", "大老爷，我怀疑%1s偷了我的%2s！请重判！"));
		}
	}
	/// <summary>
	/// 策划给制作
	/// </summary>
	public class judgeTypeCell
	{
		public readonly string question;
		/**
		* <summary>类型 1是先判断 2是读题 3读题判断都有
</summary>
		*/
		public readonly int type;
		public readonly string title;
		public readonly string option01;
		public readonly string option02;
		public readonly string option03;
		public readonly int bonus;
		public readonly int bonusnum;
		public readonly string man01;
		public readonly string man02;
		public readonly string dialog;

		public judgeTypeCell(
			string question, 
			int type, 
			string title, 
			string option01, 
			string option02, 
			string option03, 
			int bonus, 
			int bonusnum, 
			string man01, 
			string man02, 
			string dialog) {
			this.question = question;
			this.type = type;
			this.title = title;
			this.option01 = option01;
			this.option02 = option02;
			this.option03 = option03;
			this.bonus = bonus;
			this.bonusnum = bonusnum;
			this.man01 = man01;
			this.man02 = man02;
			this.dialog = dialog;
		}
	}
}
