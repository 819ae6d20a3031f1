/*
 * Builds a lazily created, process-wide table of unlock rows keyed by the strings "100" through
 * "252", filled once by InitData on the first getInstace call. Every row pairs a level with a
 * caseId, and getCell reads a row by string or int key, returning null when no row matches. The
 * rows follow a fixed pattern: level rises by 5 per key, and caseId cycles through 100, 101 and
 * 102, which are the three keys defined in judgeTypeConfig.
 */
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// 策划给制作
	/// </summary>
	public class judgeUnlockConfig
	{
		/// <summary>
		/// Stays null until the first getInstace call; the private constructor below leaves
		/// getInstace as the only way to get an instance.
		/// </summary>
		private static judgeUnlockConfig _inst;
		/// <summary>
		/// Public and writable, so any caller can add, remove or replace rows after InitData has
		/// run; getCell reads whatever the dictionary holds at the time of the call.
		/// </summary>
		public Dictionary<string, judgeUnlockCell> AllData;
		/// <summary>
		/// Matches the number of rows InitData adds: keys 100 through 252 give 252 - 100 + 1 = 153.
		/// Nothing checks the two against each other, so adding or removing a row means changing
		/// this value by hand.
		/// </summary>
		public readonly int RowNum = 153;

		private judgeUnlockConfig() { }
		public static judgeUnlockConfig getInstace()
		{
			// Once built, the same instance and the same dictionary are returned on every call.
			if (_inst != null)	return _inst;

			// The instance is stored in _inst before InitData runs, so if InitData throws, for
			// example on a repeated key in Add, later calls return an instance whose AllData may
			// be only partly filled.
			_inst = new judgeUnlockConfig();
			_inst.InitData();

			return _inst;
		}

		/// <summary>
		/// TryGetValue leaves cell null when the key is absent, so a missing row comes back as null
		/// rather than an exception; a null key still throws ArgumentNullException.
		/// </summary>
		public judgeUnlockCell getCell(string key)
		{
			judgeUnlockCell cell = null;
			AllData.TryGetValue(key, out cell);

			return cell;
		}

		/// <summary>
		/// The int is converted with ToString, so getCell(150) finds key "150"; keys outside 100 to
		/// 252, such as 99 or 253, return null.
		/// </summary>
		public judgeUnlockCell getCell(int key)
		{
			judgeUnlockCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);

			return cell;
		}
		/// <summary>
		/// Rows are added in key order, and Dictionary.Add throws ArgumentException on a repeated
		/// key, so every key written here must be unique.
		/// </summary>
		private void InitData()
		{
			AllData = new Dictionary<string, judgeUnlockCell>();
			// Level is 5 times (key - 99): key 100 gives 5, key 101 gives 10, and the last key 252
			// gives 5 × 153 = 765.
			AllData.Add("100", new judgeUnlockCell(5, 100));
			// caseId is 100 + (key - 100) mod 3, so keys 100, 101 and 102 map to caseIds 100, 101
			// and 102, and key 103 starts the cycle again at 100.
			AllData.Add("101", new judgeUnlockCell(10, 101));
			AllData.Add("102", new judgeUnlockCell(15, 102));
			AllData.Add("103", new judgeUnlockCell(20, 100));
			AllData.Add("104", new judgeUnlockCell(25, 101));
			AllData.Add("105", new judgeUnlockCell(30, 102));
			AllData.Add("106", new judgeUnlockCell(35, 100));
			AllData.Add("107", new judgeUnlockCell(40, 101));
			AllData.Add("108", new judgeUnlockCell(45, 102));
			AllData.Add("109", new judgeUnlockCell(50, 100));
			AllData.Add("110", new judgeUnlockCell(55, 101));
			AllData.Add("111", new judgeUnlockCell(60, 102));
			AllData.Add("112", new judgeUnlockCell(65, 100));
			AllData.Add("113", new judgeUnlockCell(70, 101));
			AllData.Add("114", new judgeUnlockCell(75, 102));
			AllData.Add("115", new judgeUnlockCell(80, 100));
			AllData.Add("116", new judgeUnlockCell(85, 101));
			AllData.Add("117", new judgeUnlockCell(90, 102));
			AllData.Add("118", new judgeUnlockCell(95, 100));
			AllData.Add("119", new judgeUnlockCell(100, 101));
			AllData.Add("120", new judgeUnlockCell(105, 102));
			AllData.Add("121", new judgeUnlockCell(110, 100));
			AllData.Add("122", new judgeUnlockCell(115, 101));
			AllData.Add("123", new judgeUnlockCell(120, 102));
			AllData.Add("124", new judgeUnlockCell(125, 100));
			AllData.Add("125", new judgeUnlockCell(130, 101));
			AllData.Add("126", new judgeUnlockCell(135, 102));
			AllData.Add("127", new judgeUnlockCell(140, 100));
			AllData.Add("128", new judgeUnlockCell(145, 101));
			AllData.Add("129", new judgeUnlockCell(150, 102));
			AllData.Add("130", new judgeUnlockCell(155, 100));
			AllData.Add("131", new judgeUnlockCell(160, 101));
			AllData.Add("132", new judgeUnlockCell(165, 102));
			AllData.Add("133", new judgeUnlockCell(170, 100));
			AllData.Add("134", new judgeUnlockCell(175, 101));
			AllData.Add("135", new judgeUnlockCell(180, 102));
			AllData.Add("136", new judgeUnlockCell(185, 100));
			AllData.Add("137", new judgeUnlockCell(190, 101));
			AllData.Add("138", new judgeUnlockCell(195, 102));
			AllData.Add("139", new judgeUnlockCell(200, 100));
			AllData.Add("140", new judgeUnlockCell(205, 101));
			AllData.Add("141", new judgeUnlockCell(210, 102));
			AllData.Add("142", new judgeUnlockCell(215, 100));
			AllData.Add("143", new judgeUnlockCell(220, 101));
			AllData.Add("144", new judgeUnlockCell(225, 102));
			AllData.Add("145", new judgeUnlockCell(230, 100));
			AllData.Add("146", new judgeUnlockCell(235, 101));
			AllData.Add("147", new judgeUnlockCell(240, 102));
			AllData.Add("148", new judgeUnlockCell(245, 100));
			AllData.Add("149", new judgeUnlockCell(250, 101));
			// Key 150: level 5 × (150 - 99) = 255 and caseId 100 + (50 mod 3) = 102, matching the
			// row.
			AllData.Add("150", new judgeUnlockCell(255, 102));
			AllData.Add("151", new judgeUnlockCell(260, 100));
			AllData.Add("152", new judgeUnlockCell(265, 101));
			AllData.Add("153", new judgeUnlockCell(270, 102));
			AllData.Add("154", new judgeUnlockCell(275, 100));
			AllData.Add("155", new judgeUnlockCell(280, 101));
			AllData.Add("156", new judgeUnlockCell(285, 102));
			AllData.Add("157", new judgeUnlockCell(290, 100));
			AllData.Add("158", new judgeUnlockCell(295, 101));
			AllData.Add("159", new judgeUnlockCell(300, 102));
			AllData.Add("160", new judgeUnlockCell(305, 100));
			AllData.Add("161", new judgeUnlockCell(310, 101));
			AllData.Add("162", new judgeUnlockCell(315, 102));
			AllData.Add("163", new judgeUnlockCell(320, 100));
			AllData.Add("164", new judgeUnlockCell(325, 101));
			AllData.Add("165", new judgeUnlockCell(330, 102));
			AllData.Add("166", new judgeUnlockCell(335, 100));
			AllData.Add("167", new judgeUnlockCell(340, 101));
			AllData.Add("168", new judgeUnlockCell(345, 102));
			AllData.Add("169", new judgeUnlockCell(350, 100));
			AllData.Add("170", new judgeUnlockCell(355, 101));
			AllData.Add("171", new judgeUnlockCell(360, 102));
			AllData.Add("172", new judgeUnlockCell(365, 100));
			AllData.Add("173", new judgeUnlockCell(370, 101));
			AllData.Add("174", new judgeUnlockCell(375, 102));
			AllData.Add("175", new judgeUnlockCell(380, 100));
			AllData.Add("176", new judgeUnlockCell(385, 101));
			AllData.Add("177", new judgeUnlockCell(390, 102));
			AllData.Add("178", new judgeUnlockCell(395, 100));
			AllData.Add("179", new judgeUnlockCell(400, 101));
			AllData.Add("180", new judgeUnlockCell(405, 102));
			AllData.Add("181", new judgeUnlockCell(410, 100));
			AllData.Add("182", new judgeUnlockCell(415, 101));
			AllData.Add("183", new judgeUnlockCell(420, 102));
			AllData.Add("184", new judgeUnlockCell(425, 100));
			AllData.Add("185", new judgeUnlockCell(430, 101));
			AllData.Add("186", new judgeUnlockCell(435, 102));
			AllData.Add("187", new judgeUnlockCell(440, 100));
			AllData.Add("188", new judgeUnlockCell(445, 101));
			AllData.Add("189", new judgeUnlockCell(450, 102));
			AllData.Add("190", new judgeUnlockCell(455, 100));
			AllData.Add("191", new judgeUnlockCell(460, 101));
			AllData.Add("192", new judgeUnlockCell(465, 102));
			AllData.Add("193", new judgeUnlockCell(470, 100));
			AllData.Add("194", new judgeUnlockCell(475, 101));
			AllData.Add("195", new judgeUnlockCell(480, 102));
			AllData.Add("196", new judgeUnlockCell(485, 100));
			AllData.Add("197", new judgeUnlockCell(490, 101));
			AllData.Add("198", new judgeUnlockCell(495, 102));
			AllData.Add("199", new judgeUnlockCell(500, 100));
			AllData.Add("200", new judgeUnlockCell(505, 101));
			AllData.Add("201", new judgeUnlockCell(510, 102));
			AllData.Add("202", new judgeUnlockCell(515, 100));
			AllData.Add("203", new judgeUnlockCell(520, 101));
			AllData.Add("204", new judgeUnlockCell(525, 102));
			AllData.Add("205", new judgeUnlockCell(530, 100));
			AllData.Add("206", new judgeUnlockCell(535, 101));
			AllData.Add("207", new judgeUnlockCell(540, 102));
			AllData.Add("208", new judgeUnlockCell(545, 100));
			AllData.Add("209", new judgeUnlockCell(550, 101));
			AllData.Add("210", new judgeUnlockCell(555, 102));
			AllData.Add("211", new judgeUnlockCell(560, 100));
			AllData.Add("212", new judgeUnlockCell(565, 101));
			AllData.Add("213", new judgeUnlockCell(570, 102));
			AllData.Add("214", new judgeUnlockCell(575, 100));
			AllData.Add("215", new judgeUnlockCell(580, 101));
			AllData.Add("216", new judgeUnlockCell(585, 102));
			AllData.Add("217", new judgeUnlockCell(590, 100));
			AllData.Add("218", new judgeUnlockCell(595, 101));
			AllData.Add("219", new judgeUnlockCell(600, 102));
			AllData.Add("220", new judgeUnlockCell(605, 100));
			AllData.Add("221", new judgeUnlockCell(610, 101));
			AllData.Add("222", new judgeUnlockCell(615, 102));
			AllData.Add("223", new judgeUnlockCell(620, 100));
			AllData.Add("224", new judgeUnlockCell(625, 101));
			AllData.Add("225", new judgeUnlockCell(630, 102));
			AllData.Add("226", new judgeUnlockCell(635, 100));
			AllData.Add("227", new judgeUnlockCell(640, 101));
			AllData.Add("228", new judgeUnlockCell(645, 102));
			AllData.Add("229", new judgeUnlockCell(650, 100));
			AllData.Add("230", new judgeUnlockCell(655, 101));
			AllData.Add("231", new judgeUnlockCell(660, 102));
			AllData.Add("232", new judgeUnlockCell(665, 100));
			AllData.Add("233", new judgeUnlockCell(670, 101));
			AllData.Add("234", new judgeUnlockCell(675, 102));
			AllData.Add("235", new judgeUnlockCell(680, 100));
			AllData.Add("236", new judgeUnlockCell(685, 101));
			AllData.Add("237", new judgeUnlockCell(690, 102));
			AllData.Add("238", new judgeUnlockCell(695, 100));
			AllData.Add("239", new judgeUnlockCell(700, 101));
			AllData.Add("240", new judgeUnlockCell(705, 102));
			AllData.Add("241", new judgeUnlockCell(710, 100));
			AllData.Add("242", new judgeUnlockCell(715, 101));
			AllData.Add("243", new judgeUnlockCell(720, 102));
			AllData.Add("244", new judgeUnlockCell(725, 100));
			AllData.Add("245", new judgeUnlockCell(730, 101));
			AllData.Add("246", new judgeUnlockCell(735, 102));
			AllData.Add("247", new judgeUnlockCell(740, 100));
			AllData.Add("248", new judgeUnlockCell(745, 101));
			AllData.Add("249", new judgeUnlockCell(750, 102));
			AllData.Add("250", new judgeUnlockCell(755, 100));
			AllData.Add("251", new judgeUnlockCell(760, 101));
			// The last row: 152 mod 3 = 2 gives caseId 102, and 5 × 153 gives level 765, the
			// highest level in the table.
			AllData.Add("252", new judgeUnlockCell(765, 102));
		}
	}
	/// <summary>
	/// 策划给制作
	/// </summary>
	public class judgeUnlockCell
	{
		/// <summary>
		/// Level values in the table run from 5 to 765 in steps of 5, one per row, so no two rows
		/// share a level.
		/// </summary>
		public readonly int level;
		/// <summary>
		/// Holds 100, 101 or 102 in every row InitData adds, the same strings judgeTypeConfig uses
		/// as keys, so judgeTypeConfig.getCell(int) can take it directly.
		/// </summary>
		public readonly int caseId;

		/// <summary>
		/// Stores both values without checks; the cell cannot change after construction because
		/// both fields are readonly.
		/// </summary>
		public judgeUnlockCell(
			int level, 
			int caseId) {
			this.level = level;
			this.caseId = caseId;
		}
	}
}
