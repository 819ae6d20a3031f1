/*
 * Holds 48 daily task definitions in a singleton dictionary keyed by the row strings "1" to "48"
 * and built on the first getInstace call. Each missionsCell carries ids, a level gate,
 * pipe-separated condition and reward strings, an icon name and English display text. Lookups go
 * through getCell, which returns null for unknown keys; the keys are row numbers, not task_id
 * values.
 */
using System.Collections.Generic;

//TABLE 每日任务表
namespace Config{

	/// <summary>
	/// One immutable task row; all twelve fields are readonly and set only by the constructor in
	/// argument order.
	/// </summary>
	public class missionsCell{
		/// <summary>
		/// Distinct from the dictionary key: row "3" holds task_id 20401. No task_id in the table
		/// is below 101 while keys stop at 48, so getCell(task_id) returns null for every task in
		/// this table.
		/// </summary>
		public readonly int task_id;
		/// <summary>
		/// Rows 1 and 2 have type 1; every other row has type 2.
		/// </summary>
		public readonly int task_type;
		/// <summary>
		/// Groups rows of one target level: subtype 3 covers level 4, subtype 4 level 7, and so on
		/// up to subtype 19 for level 38, with no rows for 11 to 17.
		/// </summary>
		public readonly int task_subtype;
		/// <summary>
		/// 1 and 2 in the first two rows, 3 in every type-2 row.
		/// </summary>
		public readonly int task_logic;
		public readonly string task_name;
		public readonly string task_desc;
		/// <summary>
		/// Never decreases from one row to the next: 1 through row 18, then 15, 19, 23, 27 and 30.
		/// </summary>
		public readonly int accept_level;
		/// <summary>
		/// Two integers joined by '|'. In type-2 rows they match the description: "7|20" pairs with
		/// "Get 20 Lv.7 fishes", so the first part is the level and the second the count; rows 1
		/// and 2 put 0 first.
		/// </summary>
		public readonly string complete_condition;
		/// <summary>
		/// Also two integers joined by '|'; row 1 has first part 1, every other row first part 2,
		/// and within one subtype the second part grows with the required count.
		/// </summary>
		public readonly string comm_award;
		public readonly string mission_icon;
		/// <summary>
		/// task_name and task_desc hold key strings such as "task_name3", while the _eng fields
		/// hold English text; several rows share a name key but each row has its own desc key.
		/// </summary>
		public readonly string task_name_eng;
		public readonly string task_desc_eng;
		public missionsCell(int task_id, int task_type, int task_subtype, int task_logic, string task_name, string task_desc, int accept_level, string complete_condition, string comm_award, string mission_icon, string task_name_eng, string task_desc_eng)
		{
			this.task_id=task_id;
			this.task_type=task_type;
			this.task_subtype=task_subtype;
			this.task_logic=task_logic;
			this.task_name=task_name;
			this.task_desc=task_desc;
			this.accept_level=accept_level;
			this.complete_condition=complete_condition;
			this.comm_award=comm_award;
			this.mission_icon=mission_icon;
			this.task_name_eng=task_name_eng;
			this.task_desc_eng=task_desc_eng;
		}
	}
	
	/// <summary>
	/// Lazy singleton: getInstace builds the object once and fills AllData; later calls return the
	/// cached _inst.
	/// </summary>
	public class missionsConfig{
		private static missionsConfig _inst;
		/// <summary>
		/// Public and mutable, so changes made through it are visible to every caller of
		/// getInstace.
		/// </summary>
		public Dictionary<string, missionsCell> AllData;	



		/// <summary>
		/// Constant 48, equal to the count of Add calls; it is not read from AllData and has to be
		/// kept in step with InitData.
		/// </summary>
		public readonly int RowNum=48;

		private missionsConfig(){}

		public static missionsConfig getInstace()
		{
			// Return early so InitData, which replaces AllData, runs only once.
			if(_inst != null)
				return _inst;
			_inst = new missionsConfig();
			_inst.InitData();
			return _inst;
		}

		public missionsCell getCell(string key)
		{
			missionsCell _cell=null;
			// A miss leaves _cell null; a null key throws ArgumentNullException from the
			// dictionary.
			AllData.TryGetValue(key, out _cell);
			return _cell;
		}

		public missionsCell getCell(int key)
		{
			missionsCell _cell=null;
			// getCell(4) looks up "4", the row with task_id 20701; getCell(0) and getCell(49)
			// return null.
			AllData.TryGetValue(key.ToString(), out _cell);
			return _cell;
		}

		private void InitData()
		{
			// Dictionary.Add throws ArgumentException on a repeated key; since _inst is assigned
			// before InitData runs, a later getInstace would then return the partly filled
			// instance.
			AllData=new Dictionary<string,missionsCell>();			
			// Rows 1 and 2 are the only non-collect tasks: task_type 1, logic 1 and 2, and
			// condition first part 0.
			AllData.Add("1",new missionsCell(101, 1, 1, 1, "task_name1", "task_desc1", 1, "0|5", "1|20000", "mission_merge", "Happy Bee", "Combine 5 fishes"));			
			AllData.Add("2",new missionsCell(103, 1, 2, 2, "task_name2", "task_desc2", 1, "0|3", "2|3", "mission_video", "Watch Video", "Watch 3 videos"));			
			// task_id encodes the target: 2, then the level as two digits, then a two-digit
			// sequence, so 20401 is level 4 sequence 1 and 23805 is level 38 sequence 5.
			AllData.Add("3",new missionsCell(20401, 2, 3, 3, "task_name3", "task_desc3", 1, "4|5", "2|1", "mission_collect", "I Love Fish", "Get 5 Lv.4 fishes in the central"));			
			AllData.Add("4",new missionsCell(20701, 2, 4, 3, "task_name3", "task_desc4", 1, "7|5", "2|1", "mission_collect", "I Love Fish", "Get 5 Lv.7 fishes in the central"));			
			AllData.Add("5",new missionsCell(20702, 2, 4, 3, "task_name3", "task_desc5", 1, "7|20", "2|2", "mission_collect", "I Love Fish", "Get 20 Lv.7 fishes in the central"));			
			AllData.Add("6",new missionsCell(20703, 2, 4, 3, "task_name3", "task_desc6", 1, "7|50", "2|3", "mission_collect", "I Love Fish", "Get 50 Lv.7 fishes in the central"));			
			AllData.Add("7",new missionsCell(20704, 2, 4, 3, "task_name3", "task_desc7", 1, "7|100", "2|4", "mission_collect", "I Love Fish", "Get 100 Lv.7 fishes in the central"));			
			AllData.Add("8",new missionsCell(20705, 2, 4, 3, "task_name3", "task_desc8", 1, "7|200", "2|5", "mission_collect", "I Love Fish", "Get 200 Lv.7 fishes in the central"));			
			AllData.Add("9",new missionsCell(21101, 2, 5, 3, "task_name4", "task_desc9", 1, "11|5", "2|1", "mission_collect", "I am The Fish King", "Get 5 Lv.11 fishes in the central"));			
			AllData.Add("10",new missionsCell(21102, 2, 5, 3, "task_name4", "task_desc10", 1, "11|20", "2|2", "mission_collect", "I am The Fish King", "Get 20 Lv.11 fishes in the central"));			
			AllData.Add("11",new missionsCell(21103, 2, 5, 3, "task_name4", "task_desc11", 1, "11|50", "2|3", "mission_collect", "I am The Fish King", "Get 50 Lv.11 fishes in the central"));			
			AllData.Add("12",new missionsCell(21104, 2, 5, 3, "task_name4", "task_desc12", 1, "11|100", "2|4", "mission_collect", "I am The Fish King", "Get 100 Lv.11 fishes in the central"));			
			AllData.Add("13",new missionsCell(21105, 2, 5, 3, "task_name4", "task_desc13", 1, "11|200", "2|5", "mission_collect", "I am The Fish King", "Get 200 Lv.11 fishes in the central"));			
			AllData.Add("14",new missionsCell(21501, 2, 6, 3, "task_name4", "task_desc14", 1, "15|5", "2|2", "mission_collect", "I am The Fish King", "Get 5 Lv.15 fishes in the central"));			
			AllData.Add("15",new missionsCell(21502, 2, 6, 3, "task_name4", "task_desc15", 1, "15|20", "2|3", "mission_collect", "I am The Fish King", "Get 20 Lv.15 fishes in the central"));			
			AllData.Add("16",new missionsCell(21503, 2, 6, 3, "task_name4", "task_desc16", 1, "15|50", "2|5", "mission_collect", "I am The Fish King", "Get 50 Lv.15 fishes in the central"));			
			AllData.Add("17",new missionsCell(21504, 2, 6, 3, "task_name4", "task_desc17", 1, "15|100", "2|8", "mission_collect", "I am The Fish King", "Get 100 Lv.15 fishes in the central"));			
			AllData.Add("18",new missionsCell(21505, 2, 6, 3, "task_name4", "task_desc18", 1, "15|200", "2|10", "mission_collect", "I am The Fish King", "Get 200 Lv.15 fishes in the central"));			
			AllData.Add("19",new missionsCell(21901, 2, 7, 3, "task_name5", "task_desc19", 15, "19|5", "2|2", "mission_collect", "Fish Tycoon", "Get 5 Lv.19 fishes in the central"));			
			AllData.Add("20",new missionsCell(21902, 2, 7, 3, "task_name5", "task_desc20", 15, "19|20", "2|3", "mission_collect", "Fish Tycoon", "Get 20 Lv.19 fishes in the central"));			
			AllData.Add("21",new missionsCell(21903, 2, 7, 3, "task_name5", "task_desc21", 15, "19|50", "2|5", "mission_collect", "Fish Tycoon", "Get 50 Lv.19 fishes in the central"));			
			AllData.Add("22",new missionsCell(21904, 2, 7, 3, "task_name5", "task_desc22", 15, "19|100", "2|8", "mission_collect", "Fish Tycoon", "Get 100 Lv.19 fishes in the central"));			
			AllData.Add("23",new missionsCell(21905, 2, 7, 3, "task_name5", "task_desc23", 15, "19|200", "2|10", "mission_collect", "Fish Tycoon", "Get 200 Lv.19 fishes in the central"));			
			AllData.Add("24",new missionsCell(22301, 2, 8, 3, "task_name5", "task_desc24", 19, "23|5", "2|3", "mission_collect", "Fish Tycoon", "Get 5 Lv.23 fishes in the central"));			
			AllData.Add("25",new missionsCell(22302, 2, 8, 3, "task_name5", "task_desc25", 19, "23|20", "2|4", "mission_collect", "Fish Tycoon", "Get 20 Lv.23 fishes in the central"));			
			AllData.Add("26",new missionsCell(22303, 2, 8, 3, "task_name5", "task_desc26", 19, "23|50", "2|5", "mission_collect", "Fish Tycoon", "Get 50 Lv.23 fishes in the central"));			
			AllData.Add("27",new missionsCell(22304, 2, 8, 3, "task_name5", "task_desc27", 19, "23|100", "2|10", "mission_collect", "Fish Tycoon", "Get 100 Lv.23 fishes in the central"));			
			AllData.Add("28",new missionsCell(22305, 2, 8, 3, "task_name5", "task_desc28", 19, "23|200", "2|15", "mission_collect", "Fish Tycoon", "Get 200 Lv.23 fishes in the central"));			
			AllData.Add("29",new missionsCell(22701, 2, 9, 3, "task_name6", "task_desc29", 23, "27|5", "2|3", "mission_collect", "You Rule", "Get 5 Lv.27 fishes in the central"));			
			AllData.Add("30",new missionsCell(22702, 2, 9, 3, "task_name6", "task_desc30", 23, "27|20", "2|4", "mission_collect", "You Rule", "Get 20 Lv.27 fishes in the central"));			
			AllData.Add("31",new missionsCell(22703, 2, 9, 3, "task_name6", "task_desc31", 23, "27|50", "2|5", "mission_collect", "You Rule", "Get 50 Lv.27 fishes in the central"));			
			AllData.Add("32",new missionsCell(22704, 2, 9, 3, "task_name6", "task_desc32", 23, "27|100", "2|10", "mission_collect", "You Rule", "Get 100 Lv.27 fishes in the central"));			
			AllData.Add("33",new missionsCell(22705, 2, 9, 3, "task_name6", "task_desc33", 23, "27|200", "2|15", "mission_collect", "You Rule", "Get 200 Lv.27 fishes in the central"));			
			// From level 30 the counts drop to 3, 5, 7, 9 and 12 while the reward second part
			// rises to 5, 10, 15, 20 and 25.
			AllData.Add("34",new missionsCell(23001, 2, 10, 3, "task_name6", "task_desc34", 23, "30|3", "2|5", "mission_collect", "You Rule", "Get 3 Lv.30 fishes in the central"));			
			AllData.Add("35",new missionsCell(23002, 2, 10, 3, "task_name6", "task_desc35", 23, "30|5", "2|10", "mission_collect", "You Rule", "Get 5 Lv.30 fishes in the central"));			
			AllData.Add("36",new missionsCell(23003, 2, 10, 3, "task_name6", "task_desc36", 23, "30|7", "2|15", "mission_collect", "You Rule", "Get 7 Lv.30 fishes in the central"));			
			AllData.Add("37",new missionsCell(23004, 2, 10, 3, "task_name6", "task_desc37", 23, "30|9", "2|20", "mission_collect", "You Rule", "Get 9 Lv.30 fishes in the central"));			
			AllData.Add("38",new missionsCell(23005, 2, 10, 3, "task_name6", "task_desc38", 23, "30|12", "2|25", "mission_collect", "You Rule", "Get 12 Lv.30 fishes in the central"));			
			AllData.Add("39",new missionsCell(23401, 2, 18, 3, "task_name7", "task_desc39", 27, "34|3", "2|5", "mission_collect", "You Rule", "Get 3 Lv.34 fishes in the central"));			
			AllData.Add("40",new missionsCell(23402, 2, 18, 3, "task_name7", "task_desc40", 27, "34|5", "2|10", "mission_collect", "You Rule", "Get 5 Lv.34 fishes in the central"));			
			AllData.Add("41",new missionsCell(23403, 2, 18, 3, "task_name7", "task_desc41", 27, "34|7", "2|15", "mission_collect", "You Rule", "Get 7 Lv.34 fishes in the central"));			
			AllData.Add("42",new missionsCell(23404, 2, 18, 3, "task_name7", "task_desc42", 27, "34|9", "2|20", "mission_collect", "You Rule", "Get 9 Lv.34 fishes in the central"));			
			AllData.Add("43",new missionsCell(23405, 2, 18, 3, "task_name7", "task_desc43", 27, "34|12", "2|25", "mission_collect", "You Rule", "Get 12 Lv.34 fishes in the central"));			
			AllData.Add("44",new missionsCell(23801, 2, 19, 3, "task_name7", "task_desc44", 30, "38|3", "2|5", "mission_collect", "You Rule", "Get 3 Lv.38 fishes in the central"));			
			AllData.Add("45",new missionsCell(23802, 2, 19, 3, "task_name7", "task_desc45", 30, "38|5", "2|10", "mission_collect", "You Rule", "Get 5 Lv.38 fishes in the central"));			
			AllData.Add("46",new missionsCell(23803, 2, 19, 3, "task_name7", "task_desc46", 30, "38|7", "2|15", "mission_collect", "You Rule", "Get 7 Lv.38 fishes in the central"));			
			AllData.Add("47",new missionsCell(23804, 2, 19, 3, "task_name7", "task_desc47", 30, "38|9", "2|20", "mission_collect", "You Rule", "Get 9 Lv.38 fishes in the central"));			
			// Last row, key "48", matching RowNum.
			AllData.Add("48",new missionsCell(23805, 2, 19, 3, "task_name7", "task_desc48", 30, "38|12", "2|25", "mission_collect", "You Rule", "Get 12 Lv.38 fishes in the central"));		
		}
	}
}
