/*
 * Maps keys "100" to "252" to a level number that grows by 10 per key, built in code on the first
 * getInstace call and then shared by every caller. The rows follow one rule, level = (key - 100) *
 * 10 + 8, so key 100 gives 8, key 101 gives 18 and key 252 gives 1528. Lookups go through getCell,
 * which returns null for any key outside that range, including "99" and "253".
 */
using System.Collections.Generic;

namespace Config
{
	public class birthlevelConfig
	{
		/// <summary>
		/// Stays null until the first getInstace call and then holds the one instance every caller
		/// shares.
		/// </summary>
		private static birthlevelConfig _inst;


		/// <summary>
		/// 153 matches the span of keys: 252 - 100 + 1 = 153 rows. The value is a literal, so
		/// adding or removing rows means changing it by hand.
		/// </summary>
		public readonly int RowNum = 153;
		/// <summary>
		/// Stays null until InitData runs, so it must be reached through getInstace and not through
		/// a field that was never set.
		/// </summary>
		public Dictionary<string, birthlevelCell> AllData;
		private birthlevelConfig()
		{

		}

		/// <summary>
		/// Builds the table once; every call after the first returns the cached instance without
		/// running InitData again.
		/// </summary>
		public static birthlevelConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new birthlevelConfig();
			_inst.InitData();
			return _inst;
		}


		/// <summary>
		/// A null key makes TryGetValue throw ArgumentNullException; a key with spaces or leading
		/// zeros, such as "0100", does not match and returns null.
		/// </summary>
		public birthlevelCell getCell(string key)
		{
			birthlevelCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// getCell(150) looks up "150" and returns level (150 - 100) * 10 + 8 = 508.
		/// </summary>
		public birthlevelCell getCell(int key)
		{
			birthlevelCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			// Each Add throws ArgumentException on a repeated key, so extending the table means
			// using keys above 252 that are not already present.
			AllData = new Dictionary<string, birthlevelCell>();
			// The first key gives the lowest level, 8; keys below 100 have no row.
			AllData.Add("100",new birthlevelCell(8));
			AllData.Add("101",new birthlevelCell(18));
			AllData.Add("102",new birthlevelCell(28));
			AllData.Add("103",new birthlevelCell(38));
			AllData.Add("104",new birthlevelCell(48));
			AllData.Add("105",new birthlevelCell(58));
			AllData.Add("106",new birthlevelCell(68));
			AllData.Add("107",new birthlevelCell(78));
			AllData.Add("108",new birthlevelCell(88));
			AllData.Add("109",new birthlevelCell(98));
			AllData.Add("110",new birthlevelCell(108));
			AllData.Add("111",new birthlevelCell(118));
			AllData.Add("112",new birthlevelCell(128));
			AllData.Add("113",new birthlevelCell(138));
			AllData.Add("114",new birthlevelCell(148));
			AllData.Add("115",new birthlevelCell(158));
			AllData.Add("116",new birthlevelCell(168));
			AllData.Add("117",new birthlevelCell(178));
			AllData.Add("118",new birthlevelCell(188));
			AllData.Add("119",new birthlevelCell(198));
			AllData.Add("120",new birthlevelCell(208));
			AllData.Add("121",new birthlevelCell(218));
			AllData.Add("122",new birthlevelCell(228));
			AllData.Add("123",new birthlevelCell(238));
			AllData.Add("124",new birthlevelCell(248));
			AllData.Add("125",new birthlevelCell(258));
			AllData.Add("126",new birthlevelCell(268));
			AllData.Add("127",new birthlevelCell(278));
			AllData.Add("128",new birthlevelCell(288));
			AllData.Add("129",new birthlevelCell(298));
			AllData.Add("130",new birthlevelCell(308));
			AllData.Add("131",new birthlevelCell(318));
			AllData.Add("132",new birthlevelCell(328));
			AllData.Add("133",new birthlevelCell(338));
			AllData.Add("134",new birthlevelCell(348));
			AllData.Add("135",new birthlevelCell(358));
			AllData.Add("136",new birthlevelCell(368));
			AllData.Add("137",new birthlevelCell(378));
			AllData.Add("138",new birthlevelCell(388));
			AllData.Add("139",new birthlevelCell(398));
			AllData.Add("140",new birthlevelCell(408));
			AllData.Add("141",new birthlevelCell(418));
			AllData.Add("142",new birthlevelCell(428));
			AllData.Add("143",new birthlevelCell(438));
			AllData.Add("144",new birthlevelCell(448));
			AllData.Add("145",new birthlevelCell(458));
			AllData.Add("146",new birthlevelCell(468));
			AllData.Add("147",new birthlevelCell(478));
			AllData.Add("148",new birthlevelCell(488));
			AllData.Add("149",new birthlevelCell(498));
			// Halfway check of the rule: key 150 gives (150 - 100) * 10 + 8 = 508.
			AllData.Add("150",new birthlevelCell(508));
			AllData.Add("151",new birthlevelCell(518));
			AllData.Add("152",new birthlevelCell(528));
			AllData.Add("153",new birthlevelCell(538));
			AllData.Add("154",new birthlevelCell(548));
			AllData.Add("155",new birthlevelCell(558));
			AllData.Add("156",new birthlevelCell(568));
			AllData.Add("157",new birthlevelCell(578));
			AllData.Add("158",new birthlevelCell(588));
			AllData.Add("159",new birthlevelCell(598));
			AllData.Add("160",new birthlevelCell(608));
			AllData.Add("161",new birthlevelCell(618));
			AllData.Add("162",new birthlevelCell(628));
			AllData.Add("163",new birthlevelCell(638));
			AllData.Add("164",new birthlevelCell(648));
			AllData.Add("165",new birthlevelCell(658));
			AllData.Add("166",new birthlevelCell(668));
			AllData.Add("167",new birthlevelCell(678));
			AllData.Add("168",new birthlevelCell(688));
			AllData.Add("169",new birthlevelCell(698));
			AllData.Add("170",new birthlevelCell(708));
			AllData.Add("171",new birthlevelCell(718));
			AllData.Add("172",new birthlevelCell(728));
			AllData.Add("173",new birthlevelCell(738));
			AllData.Add("174",new birthlevelCell(748));
			AllData.Add("175",new birthlevelCell(758));
			AllData.Add("176",new birthlevelCell(768));
			AllData.Add("177",new birthlevelCell(778));
			AllData.Add("178",new birthlevelCell(788));
			AllData.Add("179",new birthlevelCell(798));
			AllData.Add("180",new birthlevelCell(808));
			AllData.Add("181",new birthlevelCell(818));
			AllData.Add("182",new birthlevelCell(828));
			AllData.Add("183",new birthlevelCell(838));
			AllData.Add("184",new birthlevelCell(848));
			AllData.Add("185",new birthlevelCell(858));
			AllData.Add("186",new birthlevelCell(868));
			AllData.Add("187",new birthlevelCell(878));
			AllData.Add("188",new birthlevelCell(888));
			AllData.Add("189",new birthlevelCell(898));
			AllData.Add("190",new birthlevelCell(908));
			AllData.Add("191",new birthlevelCell(918));
			AllData.Add("192",new birthlevelCell(928));
			AllData.Add("193",new birthlevelCell(938));
			AllData.Add("194",new birthlevelCell(948));
			AllData.Add("195",new birthlevelCell(958));
			AllData.Add("196",new birthlevelCell(968));
			AllData.Add("197",new birthlevelCell(978));
			AllData.Add("198",new birthlevelCell(988));
			AllData.Add("199",new birthlevelCell(998));
			// Key 200 gives (200 - 100) * 10 + 8 = 1008.
			AllData.Add("200",new birthlevelCell(1008));
			AllData.Add("201",new birthlevelCell(1018));
			AllData.Add("202",new birthlevelCell(1028));
			AllData.Add("203",new birthlevelCell(1038));
			AllData.Add("204",new birthlevelCell(1048));
			AllData.Add("205",new birthlevelCell(1058));
			AllData.Add("206",new birthlevelCell(1068));
			AllData.Add("207",new birthlevelCell(1078));
			AllData.Add("208",new birthlevelCell(1088));
			AllData.Add("209",new birthlevelCell(1098));
			AllData.Add("210",new birthlevelCell(1108));
			AllData.Add("211",new birthlevelCell(1118));
			AllData.Add("212",new birthlevelCell(1128));
			AllData.Add("213",new birthlevelCell(1138));
			AllData.Add("214",new birthlevelCell(1148));
			AllData.Add("215",new birthlevelCell(1158));
			AllData.Add("216",new birthlevelCell(1168));
			AllData.Add("217",new birthlevelCell(1178));
			AllData.Add("218",new birthlevelCell(1188));
			AllData.Add("219",new birthlevelCell(1198));
			AllData.Add("220",new birthlevelCell(1208));
			AllData.Add("221",new birthlevelCell(1218));
			AllData.Add("222",new birthlevelCell(1228));
			AllData.Add("223",new birthlevelCell(1238));
			AllData.Add("224",new birthlevelCell(1248));
			AllData.Add("225",new birthlevelCell(1258));
			AllData.Add("226",new birthlevelCell(1268));
			AllData.Add("227",new birthlevelCell(1278));
			AllData.Add("228",new birthlevelCell(1288));
			AllData.Add("229",new birthlevelCell(1298));
			AllData.Add("230",new birthlevelCell(1308));
			AllData.Add("231",new birthlevelCell(1318));
			AllData.Add("232",new birthlevelCell(1328));
			AllData.Add("233",new birthlevelCell(1338));
			AllData.Add("234",new birthlevelCell(1348));
			AllData.Add("235",new birthlevelCell(1358));
			AllData.Add("236",new birthlevelCell(1368));
			AllData.Add("237",new birthlevelCell(1378));
			AllData.Add("238",new birthlevelCell(1388));
			AllData.Add("239",new birthlevelCell(1398));
			AllData.Add("240",new birthlevelCell(1408));
			AllData.Add("241",new birthlevelCell(1418));
			AllData.Add("242",new birthlevelCell(1428));
			AllData.Add("243",new birthlevelCell(1438));
			AllData.Add("244",new birthlevelCell(1448));
			AllData.Add("245",new birthlevelCell(1458));
			AllData.Add("246",new birthlevelCell(1468));
			AllData.Add("247",new birthlevelCell(1478));
			AllData.Add("248",new birthlevelCell(1488));
			AllData.Add("249",new birthlevelCell(1498));
			AllData.Add("250",new birthlevelCell(1508));
			AllData.Add("251",new birthlevelCell(1518));
			// Last row: (252 - 100) * 10 + 8 = 1528, the highest level in the table.
			AllData.Add("252",new birthlevelCell(1528));
		}
	}

/*===============config bean=========================*/
	public class birthlevelCell
	{
		/// <summary>
		/// Set only by the constructor and never changed afterwards.
		/// </summary>
		public readonly int level ;
		public birthlevelCell(int level)
		{
			this.level = level;
		}
	}
}
