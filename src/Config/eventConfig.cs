/*
 * Holds four event rows keyed "100" to "103", built on the first getInstace call and then shared.
 * Each row carries scene text, up to two roles, three options and the ending shown for each
 * option, plus a type and a num. getCell returns null for any other key.
 */
using System.Collections.Generic;

namespace Config
{
	public class eventConfig
	{
		private static eventConfig _inst;


		/// <summary>
		/// Matches the four rows added, keys 100 through 103.
		/// </summary>
		public readonly int RowNum = 4;
		public Dictionary<string, eventCell> AllData;
		private eventConfig()
		{

		}

		public static eventConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new eventConfig();
			_inst.InitData();
			return _inst;
		}


		public eventCell getCell(string key)
		{
			eventCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// getCell(103) looks up "103"; keys such as 0 or 104 return null.
		/// </summary>
		public eventCell getCell(int key)
		{
			eventCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, eventCell>();
			// role01 is an empty string in rows 100 to 102, so a caller that shows it needs to
			// handle empty text; only row 103 sets both roles.
			AllData.Add("100",new eventCell("城墙","守城","一位士兵好像找你有些事情……","","士兵A","大人！属下憋得内急，能否替我守一会儿城！","速去速回！我来替你","大人真是一位好上司！","你要让我守多久？几小时、几分钟、几秒？","大、大人不必了，我好了……","混账，做好你自己的职责！","这位士兵终于还是没憋住……",2,1));
			AllData.Add("101",new eventCell("河边","偷窥","咦？河边好像有人在洗澡？","","女性轮廓A","……","不看","大人真是圣贤君子也！","就看一下","一位超级大丑女！你感觉反胃","悄悄喵一眼","呕，是个肌肉男",2,1));
			AllData.Add("102",new eventCell("河边","偷窥","咦？河边好像有人在洗澡？","","女性轮廓B","……","就看一下","哇！清水出芙蓉","不看","该出手时就出手呀！","算了吧","你错过了你今生唯一的好事",2,1));
			AllData.Add("103",new eventCell("村里","非礼？","街上好像出现了纠纷？","丑男","美女","呀！大人，他、他非礼我！","给我拿下！","真青天也！","肯定是你穿的太漂亮","这样说会没有女朋友的！","泼皮你敢！还不负起责任迎娶这位小姐！","大人您害人不浅呀",2,1));
		}
	}

/*===============config bean=========================*/
	public class eventCell
	{
		public readonly string img ;
		public readonly string name ;
		public readonly string title ;
		public readonly string role01 ;
		public readonly string role02 ;
		public readonly string text ;
		/// <summary>
		/// Options and endings are paired by position: option01 with end1, option02 with end2 and
		/// option03 with end3.
		/// </summary>
		public readonly string option01 ;
		public readonly string end1 ;
		public readonly string option02 ;
		public readonly string end2 ;
		public readonly string option03 ;
		public readonly string end3 ;
		/// <summary>
		/// All four rows use type 2 and num 1.
		/// </summary>
		public readonly int type ;
		public readonly int num ;
		public eventCell(string img,string name,string title,string role01,string role02,string text,string option01,string end1,string option02,string end2,string option03,string end3,int type,int num)
		{
			this.img = img;
			this.name = name;
			this.title = title;
			this.role01 = role01;
			this.role02 = role02;
			this.text = text;
			this.option01 = option01;
			this.end1 = end1;
			this.option02 = option02;
			this.end2 = end2;
			this.option03 = option03;
			this.end3 = end3;
			this.type = type;
			this.num = num;
		}
	}
}
