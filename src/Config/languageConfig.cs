/*
 * Builds a lazily created, process-wide table of UI text keyed by string ids such as "StartGame",
 * filled once by InitData on the first getInstace call. Each languageCell holds a note plus a
 * Chinese and an English version of the text, and getCell reads a cell by key, returning null when
 * the key is unknown. Some texts carry string.Format slots like {0} and {1}, and one carries a
 * line break; the table itself does no formatting or language fallback.
 */
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// 策划给制作
	/// </summary>
	public class languageConfig
	{
		/// <summary>
		/// Null until the first getInstace call; after that it is never reset, so the table lives
		/// for the rest of the process.
		/// </summary>
		private static languageConfig _inst;
		/// <summary>
		/// Keys are matched case-sensitively by the default string comparer, so "Login" and
		/// "loginSignIn" are separate rows and "login" finds nothing.
		/// </summary>
		public Dictionary<string, languageCell> AllData;
		/// <summary>
		/// Equals the 84 rows InitData adds; nothing ties the two together, so it must be changed
		/// by hand when rows are added or removed.
		/// </summary>
		public readonly int RowNum = 84;

		private languageConfig() { }
		public static languageConfig getInstace()
		{
			// Returns the already built instance without rerunning InitData, so edits made to
			// AllData by any caller persist for all later callers.
			if (_inst != null)	return _inst;

			// _inst is set before InitData runs, so if an Add fails on a repeated key the
			// exception reaches the first caller, and later calls get the instance with a partly
			// filled AllData.
			_inst = new languageConfig();
			_inst.InitData();

			return _inst;
		}

		/// <summary>
		/// A missing key yields null, not an exception, so callers must null-check before reading
		/// Chinese or English; a null key throws ArgumentNullException from TryGetValue.
		/// </summary>
		public languageCell getCell(string key)
		{
			languageCell cell = null;
			AllData.TryGetValue(key, out cell);

			return cell;
		}

		/// <summary>
		/// Converts the int with ToString before lookup; every key InitData adds is a word such as
		/// "Sure", never a number, so this overload finds no row in the data added here.
		/// </summary>
		public languageCell getCell(int key)
		{
			languageCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);

			return cell;
		}
		private void InitData()
		{
			// Dictionary.Add throws ArgumentException on a repeated key, so each key here must be
			// unique; rows are otherwise independent of their order.
			AllData = new Dictionary<string, languageCell>();
			AllData.Add("guideText1", new languageCell("新手引导文字描述1", "点击按钮购买一支枪", "CLICK TO BUY A GUN"));
			AllData.Add("guideText2", new languageCell("新手引导文字描述2", "拖动相同等级合成更高级的枪", "MERGE THEM TO GET A NEW GUN"));
			AllData.Add("Video_free", new languageCell("免费", "免费", "FREE"));
			AllData.Add("freespin_title", new languageCell("大转盘面板标题", "大转盘", "LUCKY SPIN"));
			AllData.Add("freespin_next", new languageCell("大转盘面板下次抽奖", "下次免费抽奖", "Free In:"));
			AllData.Add("task_name2", new languageCell("观看视频", "观看视频", "Watch Ad"));
			AllData.Add("offline_title", new languageCell("离线奖励面板标题", "离线奖励", "OFFLINE EARNINGS"));
			AllData.Add("offline_text1", new languageCell("离线奖励面板描述", "恭喜你获得离线奖励", "You Earned"));
			// The NoUse note is empty for this and several other rows; the table stores it as
			// given.
			AllData.Add("offline_x2Col", new languageCell("", "奖励翻倍x2", "GET x 2"));
			AllData.Add("offline_x3Col", new languageCell("", "奖励翻倍x3", "GET x 3"));
			AllData.Add("signIned", new languageCell("已签到", "已签到", "SIGNED"));
			AllData.Add("videoReward", new languageCell("视频奖励", "视频奖励", "REWARD"));
			AllData.Add("loginSignIn", new languageCell("登录签到", "登录签到", "SIGN IN"));
			AllData.Add("Login", new languageCell("签到", "签到", "SIGN IN"));
			AllData.Add("DoubleReward", new languageCell("双倍领取", "双倍领取", "GET x 2"));
			// {0} is a string.Format slot in both languages: formatting "DAY {0}" with 3 gives
			// "DAY 3".
			AllData.Add("dayIndex", new languageCell("第{0}天", "第{0}天", "DAY {0}"));
			AllData.Add("Slot_title", new languageCell("大转盘", "大转盘", "SPIN"));
			// Formatting with 20 gives "Gun earnings increase 20%"; the percent sign follows the
			// slot as plain text.
			AllData.Add("Profit_desc", new languageCell("代币描述", "枪的收益增加{0}%", "Gun earnings increase {0}%"));
			AllData.Add("Discount_desc", new languageCell("代币描述", "购买枪的价格减少{0}%", "Gun price decrease {0}%"));
			AllData.Add("freeCoin", new languageCell("", "免费金币", "Free Coins"));
			AllData.Add("freeCoinText", new languageCell("", "快来领取免费金币吧", "Claim your FREE coins"));
			AllData.Add("shoptitle", new languageCell("", "商店", "SHOP"));
			AllData.Add("freeLevelUp", new languageCell("", "免费升级", "FREE UPGRADE"));
			AllData.Add("freeLevelUpText", new languageCell("", "马上升级为高级枪", "Upgrade Your Gun Right Now"));
			AllData.Add("Setting_Sound", new languageCell("设置声音", "声音", "Sound"));
			AllData.Add("Setting_On", new languageCell("设置-开", "开", "ON"));
			AllData.Add("Setting_Off", new languageCell("设置-关", "关", "OFF"));
			AllData.Add("Setting_", new languageCell("设置震动", "震动", "Shake"));
			AllData.Add("StartGame", new languageCell("开始游戏", "开始", "PLAY"));
			AllData.Add("freeSpinText1", new languageCell("大转盘得奖", "这是你的奖励", "This is Your Reward"));
			AllData.Add("Shop_Other_title01", new languageCell("商店-其他-拥有", "拥有", "OWNED"));
			AllData.Add("Shop_Other_title02", new languageCell("商店-其他-已锁定", "已锁定", "LOCKED"));
			// The English text uses {0} and {1} while the Chinese uses only {0}; string.Format
			// ignores unused extra arguments, so passing 2 and 3 gives "STAGE 2-3" and "关卡 2".
			AllData.Add("Level_title", new languageCell("关卡进度", "关卡 {0}", "STAGE {0}-{1}"));
			AllData.Add("Level_Back", new languageCell("关卡结算-返回", "返回", "BACK"));
			AllData.Add("Level_Revive", new languageCell("失败-复活", "复活", "REVIVE"));
			AllData.Add("Level_Next", new languageCell("胜利-下一关", "下一关", "NEXT"));
			AllData.Add("Level_Double", new languageCell("胜利-双倍", "双倍", "GET x 2"));
			AllData.Add("Level_Win", new languageCell("关卡通过战报", "关卡 {0} 胜利", "STAGE {0} WIN"));
			AllData.Add("Level_Fail", new languageCell("关卡失败战报", "失败", "FAIL"));
			AllData.Add("GunHouse_Title", new languageCell("枪械库", "枪库", "GUNS"));
			AllData.Add("Gunhouse_Take", new languageCell("枪械库-装备", "选择", "SELECT"));
			AllData.Add("Gunhouse_Current", new languageCell("枪械库-已装备", "已选择", "CURRENT"));
			AllData.Add("Gunhouse_Lock", new languageCell("枪械库-锁定", "锁定", "LOCKED"));
			AllData.Add("Gem_Store", new languageCell("钻石商店", "钻石商店", "DIAMOND SHOP"));
			AllData.Add("Exchange_Title", new languageCell("货币兑换标题", "货币兑换", "CURRENCY"));
			AllData.Add("Exchange_Min", new languageCell("货币兑换最小", "最小", "MIN"));
			AllData.Add("Exchange_Max", new languageCell("货币兑换最大", "最大", "MAX"));
			AllData.Add("Exchange_Btn", new languageCell("货币兑换按钮", "兑换", "EXCHANGE"));
			AllData.Add("AD_Fail", new languageCell("广告获取失败", "广告缓存中，请稍后再试", "No Ads Yet, Please Try Later."));
			AllData.Add("Time_Warp", new languageCell("时间道具", "时间道具", "TIME WARP"));
			AllData.Add("Four_H_TW", new languageCell("4小时收益", "4小时枪收益", "4-hours Time Warp"));
			AllData.Add("One_D_TW", new languageCell("1天收益", "1天枪收益", "1-day Time Warp"));
			AllData.Add("Two_D_TW", new languageCell("2天收益", "2天枪收益", "2-day Time Warp"));
			AllData.Add("TW_Get", new languageCell("获得", "获得", "Get"));
			AllData.Add("Four_Profit", new languageCell("获得时间收益", "立即获得4小时枪收益", "Get 4-hour earnings instantly"));
			AllData.Add("One_Profit", new languageCell("获得时间收益", "立即获得1天枪收益", "Get 1-day earnings instantly"));
			AllData.Add("Two_Profit", new languageCell("获得时间收益", "立即获得2天枪收益", "Get 2-day earnings instantly"));
			AllData.Add("Perfect_Shoot", new languageCell("一刀切文字", "完美！", "Perfect!"));
			AllData.Add("Delete_Gun_Title", new languageCell("删枪提示", "您确定回收这把枪吗？", "Confirm to Delete This Gun?"));
			AllData.Add("Sure", new languageCell("确定", "确定", "CONFIRM"));
			AllData.Add("Cancel", new languageCell("取消", "取消", "CANCEL"));
			AllData.Add("Airdrop_Title", new languageCell("空投箱", "空投箱", "AIR DROP"));
			AllData.Add("Gun_Full", new languageCell("枪满后提示", "装备库已满", "No More Spaces In Gun Rack"));
			AllData.Add("Out_Of_Ammo", new languageCell("弹药耗尽文字", "弹药耗尽", "Out Of Ammo"));
			// The \n escape puts a line break inside both texts, splitting each into two lines.
			AllData.Add("Need_More_Damage", new languageCell("伤害不足文字", "火力不足\n请更换高级枪", "Lack of Firepower\nPlease Select A Better Gun"));
			AllData.Add("Level_Up_Title", new languageCell("升级提示", "恭喜升级", "Congratulations"));
			AllData.Add("Level_Up_Get", new languageCell("升级给予", "获得", "Get"));
			AllData.Add("Level_Up_Gun_Region", new languageCell("升级-枪平台", "枪库", "Gun Rack"));
			AllData.Add("Level_Up_Coin", new languageCell("升级-金币", "金币", "Conis"));
			AllData.Add("Level_Up_Diamonds", new languageCell("升级-钻石", "钻石", "Diamonds"));
			AllData.Add("Secret_Reward", new languageCell("神秘奖励", "神秘奖励", "Secret Gift"));
			AllData.Add("Secret_Next", new languageCell("去看看", "去看看", "Go To"));
			AllData.Add("Three_Guns", new languageCell("三枪", "三把枪", "Tripple Guns"));
			AllData.Add("Get_Three_Guns", new languageCell("获取三枪", "获取三枪", "Get Tripple Guns"));
			AllData.Add("Get_Free", new languageCell("免费获得", "免费", "FREE"));
			AllData.Add("Three_Get", new languageCell("获得", "领取", "CLAIM"));
			AllData.Add("Damage_Gun_House", new languageCell("伤害", "火力", "FIREPOWER"));
			AllData.Add("Boss_Intro", new languageCell("1-1新手介绍", "用5发子弹破坏所有球。", "DESTROY ALL BALLS WITHIN 5 BULLETS"));
			AllData.Add("Click_Close", new languageCell("点击关闭", "点击关闭", "TAP TO CLOSE"));
			AllData.Add("Three_Guns_Intro", new languageCell("三枪介绍", "免费使用三枪3次。", "USE TRIPLE GUNS FOR FREE 3 TIMES"));
			AllData.Add("Login_Intro", new languageCell("签到介绍", "明天返回游戏领取每日奖励", "COME BACK TOMORROW FOR YOUR DAILY REWARD"));
			AllData.Add("Diamonds_insufficient", new languageCell("钻石不足", "钻石不足", "Diamonds Insufficient"));
			AllData.Add("Coins_insufficient", new languageCell("金币不足", "金币不足", "Coins Insufficient"));
			AllData.Add("shop_lock", new languageCell("商店枪未解锁", "未解锁", "LOCKED"));
		}
	}
	/// <summary>
	/// 策划给制作
	/// </summary>
	public class languageCell
	{
		/**
		* <summary>不用</summary>
		*/
		public readonly string NoUse;
		/**
		* <summary>语言1</summary>
		*/
		public readonly string Chinese;
		/**
		* <summary>语言2</summary>
		*/
		public readonly string English;

		/// <summary>
		/// Stores the three strings as given with no checks; empty strings, as in several rows, are
		/// kept as empty.
		/// </summary>
		public languageCell(
			string NoUse, 
			string Chinese, 
			string English) {
			this.NoUse = NoUse;
			this.Chinese = Chinese;
			this.English = English;
		}
	}
}
