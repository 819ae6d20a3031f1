/*
 * Serves a table of 153 level values keyed by the strings "100" to "252" from one shared instance
 * built on first request. getInstace constructs the object and runs InitData once, after which
 * every getCell call reads the same AllData dictionary. The integer overload of getCell turns its
 * argument into a string, so both overloads address the same keys, and each returns null when a
 * key is absent.
 */
using System.Collections.Generic;

//TABLE 相亲表
namespace Config{

	/// <summary>
	/// One table row; level is set only in the constructor and cannot be reassigned afterward.
	/// </summary>
	public class marryCell{
		/// <summary>
		/// The only value per row; within the table it rises by 10 from one key to the next.
		/// </summary>
		public readonly int level;
		public marryCell(int level)
		{
			this.level=level;
		}
	}
	
	public class marryConfig{
		/// <summary>
		/// Cached instance; null until the first getInstace call, then returned by every later
		/// call.
		/// </summary>
		private static marryConfig _inst;
		/// <summary>
		/// Public and assignable, so any caller holding the shared instance can add, remove or
		/// replace rows, and every other caller sees the change.
		/// </summary>
		public Dictionary<string, marryCell> AllData;	



		/// <summary>
		/// Set to 153 independently of AllData; it equals the number of keys from 100 through 252
		/// (252 - 100 + 1), so adding or removing a row in InitData means updating this too.
		/// </summary>
		public readonly int RowNum=153;

		/// <summary>
		/// Private so that getInstace is the only way to obtain an instance with AllData filled.
		/// </summary>
		private marryConfig(){}

		/// <summary>
		/// Lazy singleton accessor; the first call both constructs and fills the table.
		/// </summary>
		public static marryConfig getInstace()
		{
			// Once the instance exists, the same object comes back and InitData never runs a
			// second time.
			if(_inst != null)
				return _inst;
			_inst = new marryConfig();
			// InitData must run before the instance is returned, because getCell dereferences
			// AllData and would throw NullReferenceException if it were still null.
			_inst.InitData();
			return _inst;
		}

		public marryCell getCell(string key)
		{
			marryCell _cell=null;
			// On a missing key TryGetValue sets _cell to null, so the method returns null rather
			// than throwing; a null key does throw ArgumentNullException.
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		/// <summary>
		/// Integer convenience overload for callers that hold a numeric id.
		/// </summary>
		public marryCell getCell(int key)
		{
			marryCell _cell=null;
			// key.ToString() maps 150 to "150"; values below 100 or above 252 find no row and
			// yield null.
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		/// <summary>
		/// Replaces AllData with a new dictionary and adds every row; Dictionary.Add throws
		/// ArgumentException on a duplicate key, so each key string must appear once.
		/// </summary>
		private void InitData()
		{
			AllData=new Dictionary<string,marryCell>();			
			// Level follows 3 + 10 times (key - 100) across the whole table: key 100 gives 3, key
			// 150 gives 3 + 10 times 50 = 503, key 252 gives 1523.
			AllData.Add("100",new marryCell(3));			
			AllData.Add("101",new marryCell(13));			
			AllData.Add("102",new marryCell(23));			
			AllData.Add("103",new marryCell(33));			
			AllData.Add("104",new marryCell(43));			
			AllData.Add("105",new marryCell(53));			
			AllData.Add("106",new marryCell(63));			
			AllData.Add("107",new marryCell(73));			
			AllData.Add("108",new marryCell(83));			
			AllData.Add("109",new marryCell(93));			
			AllData.Add("110",new marryCell(103));			
			AllData.Add("111",new marryCell(113));			
			AllData.Add("112",new marryCell(123));			
			AllData.Add("113",new marryCell(133));			
			AllData.Add("114",new marryCell(143));			
			AllData.Add("115",new marryCell(153));			
			AllData.Add("116",new marryCell(163));			
			AllData.Add("117",new marryCell(173));			
			AllData.Add("118",new marryCell(183));			
			AllData.Add("119",new marryCell(193));			
			AllData.Add("120",new marryCell(203));			
			AllData.Add("121",new marryCell(213));			
			AllData.Add("122",new marryCell(223));			
			AllData.Add("123",new marryCell(233));			
			AllData.Add("124",new marryCell(243));			
			AllData.Add("125",new marryCell(253));			
			AllData.Add("126",new marryCell(263));			
			AllData.Add("127",new marryCell(273));			
			AllData.Add("128",new marryCell(283));			
			AllData.Add("129",new marryCell(293));			
			AllData.Add("130",new marryCell(303));			
			AllData.Add("131",new marryCell(313));			
			AllData.Add("132",new marryCell(323));			
			AllData.Add("133",new marryCell(333));			
			AllData.Add("134",new marryCell(343));			
			AllData.Add("135",new marryCell(353));			
			AllData.Add("136",new marryCell(363));			
			AllData.Add("137",new marryCell(373));			
			AllData.Add("138",new marryCell(383));			
			AllData.Add("139",new marryCell(393));			
			AllData.Add("140",new marryCell(403));			
			AllData.Add("141",new marryCell(413));			
			AllData.Add("142",new marryCell(423));			
			AllData.Add("143",new marryCell(433));			
			AllData.Add("144",new marryCell(443));			
			AllData.Add("145",new marryCell(453));			
			AllData.Add("146",new marryCell(463));			
			AllData.Add("147",new marryCell(473));			
			AllData.Add("148",new marryCell(483));			
			AllData.Add("149",new marryCell(493));			
			AllData.Add("150",new marryCell(503));			
			AllData.Add("151",new marryCell(513));			
			AllData.Add("152",new marryCell(523));			
			AllData.Add("153",new marryCell(533));			
			AllData.Add("154",new marryCell(543));			
			AllData.Add("155",new marryCell(553));			
			AllData.Add("156",new marryCell(563));			
			AllData.Add("157",new marryCell(573));			
			AllData.Add("158",new marryCell(583));			
			AllData.Add("159",new marryCell(593));			
			AllData.Add("160",new marryCell(603));			
			AllData.Add("161",new marryCell(613));			
			AllData.Add("162",new marryCell(623));			
			AllData.Add("163",new marryCell(633));			
			AllData.Add("164",new marryCell(643));			
			AllData.Add("165",new marryCell(653));			
			AllData.Add("166",new marryCell(663));			
			AllData.Add("167",new marryCell(673));			
			AllData.Add("168",new marryCell(683));			
			AllData.Add("169",new marryCell(693));			
			AllData.Add("170",new marryCell(703));			
			AllData.Add("171",new marryCell(713));			
			AllData.Add("172",new marryCell(723));			
			AllData.Add("173",new marryCell(733));			
			AllData.Add("174",new marryCell(743));			
			AllData.Add("175",new marryCell(753));			
			AllData.Add("176",new marryCell(763));			
			AllData.Add("177",new marryCell(773));			
			AllData.Add("178",new marryCell(783));			
			AllData.Add("179",new marryCell(793));			
			AllData.Add("180",new marryCell(803));			
			AllData.Add("181",new marryCell(813));			
			AllData.Add("182",new marryCell(823));			
			AllData.Add("183",new marryCell(833));			
			AllData.Add("184",new marryCell(843));			
			AllData.Add("185",new marryCell(853));			
			AllData.Add("186",new marryCell(863));			
			AllData.Add("187",new marryCell(873));			
			AllData.Add("188",new marryCell(883));			
			AllData.Add("189",new marryCell(893));			
			AllData.Add("190",new marryCell(903));			
			AllData.Add("191",new marryCell(913));			
			AllData.Add("192",new marryCell(923));			
			AllData.Add("193",new marryCell(933));			
			AllData.Add("194",new marryCell(943));			
			AllData.Add("195",new marryCell(953));			
			AllData.Add("196",new marryCell(963));			
			AllData.Add("197",new marryCell(973));			
			AllData.Add("198",new marryCell(983));			
			AllData.Add("199",new marryCell(993));			
			AllData.Add("200",new marryCell(1003));			
			AllData.Add("201",new marryCell(1013));			
			AllData.Add("202",new marryCell(1023));			
			AllData.Add("203",new marryCell(1033));			
			AllData.Add("204",new marryCell(1043));			
			AllData.Add("205",new marryCell(1053));			
			AllData.Add("206",new marryCell(1063));			
			AllData.Add("207",new marryCell(1073));			
			AllData.Add("208",new marryCell(1083));			
			AllData.Add("209",new marryCell(1093));			
			AllData.Add("210",new marryCell(1103));			
			AllData.Add("211",new marryCell(1113));			
			AllData.Add("212",new marryCell(1123));			
			AllData.Add("213",new marryCell(1133));			
			AllData.Add("214",new marryCell(1143));			
			AllData.Add("215",new marryCell(1153));			
			AllData.Add("216",new marryCell(1163));			
			AllData.Add("217",new marryCell(1173));			
			AllData.Add("218",new marryCell(1183));			
			AllData.Add("219",new marryCell(1193));			
			AllData.Add("220",new marryCell(1203));			
			AllData.Add("221",new marryCell(1213));			
			AllData.Add("222",new marryCell(1223));			
			AllData.Add("223",new marryCell(1233));			
			AllData.Add("224",new marryCell(1243));			
			AllData.Add("225",new marryCell(1253));			
			AllData.Add("226",new marryCell(1263));			
			AllData.Add("227",new marryCell(1273));			
			AllData.Add("228",new marryCell(1283));			
			AllData.Add("229",new marryCell(1293));			
			AllData.Add("230",new marryCell(1303));			
			AllData.Add("231",new marryCell(1313));			
			AllData.Add("232",new marryCell(1323));			
			AllData.Add("233",new marryCell(1333));			
			AllData.Add("234",new marryCell(1343));			
			AllData.Add("235",new marryCell(1353));			
			AllData.Add("236",new marryCell(1363));			
			AllData.Add("237",new marryCell(1373));			
			AllData.Add("238",new marryCell(1383));			
			AllData.Add("239",new marryCell(1393));			
			AllData.Add("240",new marryCell(1403));			
			AllData.Add("241",new marryCell(1413));			
			AllData.Add("242",new marryCell(1423));			
			AllData.Add("243",new marryCell(1433));			
			AllData.Add("244",new marryCell(1443));			
			AllData.Add("245",new marryCell(1453));			
			AllData.Add("246",new marryCell(1463));			
			AllData.Add("247",new marryCell(1473));			
			AllData.Add("248",new marryCell(1483));			
			AllData.Add("249",new marryCell(1493));			
			AllData.Add("250",new marryCell(1503));			
			AllData.Add("251",new marryCell(1513));			
			// Last row; key 252 closes the range counted by RowNum.
			AllData.Add("252",new marryCell(1523));		
		}
	}
}
