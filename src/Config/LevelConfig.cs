/*
 * Holds a fixed table of 250 level rows in memory, keyed by the level number written as a decimal
 * string, and hands it out through one shared instance. getInstace builds that instance on its
 * first call and runs InitData before returning it, so callers that go through getInstace find a
 * filled dictionary. Both getCell overloads read that same dictionary and return null instead of
 * throwing when a key is absent. The rows come only from literals in InitData, and AllData is a
 * public field, so a change made through it is seen by every caller sharing the instance.
 */
using System.Collections.Generic;
namespace Config
{
    /// <summary>
    /// Only getInstace creates objects of this class because the constructor is private, and the
    /// static _inst field holds the one shared copy.
    /// </summary>
    public class levelConfig
    {
        /// <summary>
        /// Null until the first getInstace call; nothing in this class resets it afterwards, so
        /// every later call gets the same object.
        /// </summary>
        private static levelConfig _inst;
        /// <summary>
        /// Null until InitData runs. Keys are plain decimal strings with no padding, so "7" finds
        /// level 7 but "07" or " 7" finds nothing.
        /// </summary>
        public Dictionary<string, levelCell> AllData;
        /// <summary>
        /// Equals the 250 rows InitData adds, but it is a separate literal with no link to
        /// AllData.Count, so it only stays equal if it is edited whenever rows are added or
        /// removed.
        /// </summary>
        public readonly int RowNum = 250;

        /// <summary>
        /// Leaves AllData null, which is why getInstace must call InitData right after construction
        /// and before handing the object out.
        /// </summary>
        private levelConfig()
        {

        }
        /// <summary>
        /// Lazily creates the shared instance: the first call constructs it and fills its table,
        /// and each later call returns the stored reference without building the table again.
        /// </summary>
        public static levelConfig getInstace()
        {
            // Path taken by every call after the first, so InitData runs once per static lifetime
            // of the class.
            if (_inst != null)
            {
                return _inst;
            }
                // _inst is assigned before InitData runs, so if InitData threw, for example on a
                // repeated key in Add, _inst would already be set and later calls would return
                // that instance with a partly filled table and not retry.
                _inst = new levelConfig();
                // Fills the table before the reference is returned; this order matters because the
                // constructor leaves AllData null and both getCell overloads read it.
                _inst.InitData();
            return _inst;
        }
        /// <summary>
        /// Looks up a row by its string key. A missing key gives null, so callers need to check the
        /// result; a null key makes Dictionary throw ArgumentNullException.
        /// </summary>
        public levelCell getCell(string key)
        {
            // TryGetValue assigns value in both outcomes, and on a miss it leaves the default for
            // a reference type, which is null.
            levelCell value = null;
            AllData.TryGetValue(key, out value);
            // Returns the stored object itself, not a copy, so changes a caller makes to it are
            // seen by later lookups of the same key.
            return value;
        }
        /// <summary>
        /// Integer overload that turns the number into its decimal text and looks it up the same
        /// way; for example getCell(42) searches for "42" and returns level 42's row. Zero,
        /// negative numbers and anything above 250 match no key and give null.
        /// </summary>
        public levelCell getCell(int key)
        {
            levelCell value = null;
            // int.ToString gives plain digits with no padding or group separators for positive
            // values, which is exactly the format the keys in InitData use.
            AllData.TryGetValue(key.ToString(), out value);
            return value;
        }
        /// <summary>
        /// Builds the whole table from literals, in level order. Each row passes a label string, an
        /// int array and three ints, and the first and last of those ints are 1 in every row.
        /// Dictionary.Add throws ArgumentException on a repeated key, so a duplicated key line
        /// would stop the build at that row.
        /// </summary>
        private void InitData()
        {
            // Starting from a fresh dictionary means a second call would rebuild from empty
            // instead of failing on its first Add.
            AllData = new Dictionary<string, levelCell>();
            // Level 1 is the exception in array length and numbering: its array holds only 1 and
            // 2, and the next row starts at 5, so 3 and 4 appear in no row. Its label carries the
            // same number as its key, as every row's label does.
            AllData.Add("1", new levelCell("第1关", new int[]{1,2}, 1,200,1));
            // Level 2 holds three entries, 5 to 7, and 8 is skipped before level 3. The third int
            // grows from 200 to 210 here, which is 5%, and later rows keep roughly that factor
            // with rounding, for example 210 to 221 and 221 to 232.
            AllData.Add("2", new levelCell("第2关", new int[]{5,6,7}, 1,210,1));
            // Levels 3 to 50 each hold four consecutive numbers starting at 4n-3 for level n, with
            // no gaps between rows: level 3 gives 9 to 12, level 4 gives 13 to 16.
            AllData.Add("3", new levelCell("第3关", new int[]{9,10,11,12}, 1,221,1));
            AllData.Add("4", new levelCell("第4关", new int[]{13,14,15,16}, 1,232,1));
            AllData.Add("5", new levelCell("第5关", new int[]{17,18,19,20}, 1,243,1));
            AllData.Add("6", new levelCell("第6关", new int[]{21,22,23,24}, 1,255,1));
            AllData.Add("7", new levelCell("第7关", new int[]{25,26,27,28}, 1,268,1));
            AllData.Add("8", new levelCell("第8关", new int[]{29,30,31,32}, 1,281,1));
            AllData.Add("9", new levelCell("第9关", new int[]{33,34,35,36}, 1,295,1));
            AllData.Add("10", new levelCell("第10关", new int[]{37,38,39,40}, 1,310,1));
            AllData.Add("11", new levelCell("第11关", new int[]{41,42,43,44}, 1,326,1));
            AllData.Add("12", new levelCell("第12关", new int[]{45,46,47,48}, 1,342,1));
            AllData.Add("13", new levelCell("第13关", new int[]{49,50,51,52}, 1,359,1));
            AllData.Add("14", new levelCell("第14关", new int[]{53,54,55,56}, 1,377,1));
            AllData.Add("15", new levelCell("第15关", new int[]{57,58,59,60}, 1,396,1));
            AllData.Add("16", new levelCell("第16关", new int[]{61,62,63,64}, 1,416,1));
            AllData.Add("17", new levelCell("第17关", new int[]{65,66,67,68}, 1,437,1));
            AllData.Add("18", new levelCell("第18关", new int[]{69,70,71,72}, 1,458,1));
            AllData.Add("19", new levelCell("第19关", new int[]{73,74,75,76}, 1,481,1));
            AllData.Add("20", new levelCell("第20关", new int[]{77,78,79,80}, 1,505,1));
            AllData.Add("21", new levelCell("第21关", new int[]{81,82,83,84}, 1,531,1));
            AllData.Add("22", new levelCell("第22关", new int[]{85,86,87,88}, 1,557,1));
            AllData.Add("23", new levelCell("第23关", new int[]{89,90,91,92}, 1,585,1));
            AllData.Add("24", new levelCell("第24关", new int[]{93,94,95,96}, 1,614,1));
            AllData.Add("25", new levelCell("第25关", new int[]{97,98,99,100}, 1,645,1));
            AllData.Add("26", new levelCell("第26关", new int[]{101,102,103,104}, 1,677,1));
            AllData.Add("27", new levelCell("第27关", new int[]{105,106,107,108}, 1,711,1));
            AllData.Add("28", new levelCell("第28关", new int[]{109,110,111,112}, 1,747,1));
            AllData.Add("29", new levelCell("第29关", new int[]{113,114,115,116}, 1,784,1));
            AllData.Add("30", new levelCell("第30关", new int[]{117,118,119,120}, 1,823,1));
            AllData.Add("31", new levelCell("第31关", new int[]{121,122,123,124}, 1,864,1));
            AllData.Add("32", new levelCell("第32关", new int[]{125,126,127,128}, 1,908,1));
            AllData.Add("33", new levelCell("第33关", new int[]{129,130,131,132}, 1,953,1));
            AllData.Add("34", new levelCell("第34关", new int[]{133,134,135,136}, 1,1001,1));
            AllData.Add("35", new levelCell("第35关", new int[]{137,138,139,140}, 1,1051,1));
            AllData.Add("36", new levelCell("第36关", new int[]{141,142,143,144}, 1,1103,1));
            AllData.Add("37", new levelCell("第37关", new int[]{145,146,147,148}, 1,1158,1));
            AllData.Add("38", new levelCell("第38关", new int[]{149,150,151,152}, 1,1216,1));
            AllData.Add("39", new levelCell("第39关", new int[]{153,154,155,156}, 1,1277,1));
            AllData.Add("40", new levelCell("第40关", new int[]{157,158,159,160}, 1,1341,1));
            AllData.Add("41", new levelCell("第41关", new int[]{161,162,163,164}, 1,1408,1));
            AllData.Add("42", new levelCell("第42关", new int[]{165,166,167,168}, 1,1478,1));
            AllData.Add("43", new levelCell("第43关", new int[]{169,170,171,172}, 1,1552,1));
            AllData.Add("44", new levelCell("第44关", new int[]{173,174,175,176}, 1,1630,1));
            AllData.Add("45", new levelCell("第45关", new int[]{177,178,179,180}, 1,1711,1));
            AllData.Add("46", new levelCell("第46关", new int[]{181,182,183,184}, 1,1797,1));
            AllData.Add("47", new levelCell("第47关", new int[]{185,186,187,188}, 1,1887,1));
            AllData.Add("48", new levelCell("第48关", new int[]{189,190,191,192}, 1,1981,1));
            AllData.Add("49", new levelCell("第49关", new int[]{193,194,195,196}, 1,2080,1));
            // Last four-entry row, 197 to 200, so level 51 can start at 201 without overlap or
            // gap.
            AllData.Add("50", new levelCell("第50关", new int[]{197,198,199,200}, 1,2184,1));
            // Levels 51 to 250 each hold five consecutive numbers starting at 5n-54 for level n:
            // level 51 gives 201 to 205, level 100 gives 446 to 450, and level 250 gives 1196 to
            // 1200.
            AllData.Add("51", new levelCell("第51关", new int[]{201,202,203,204,205}, 1,2293,1));
            AllData.Add("52", new levelCell("第52关", new int[]{206,207,208,209,210}, 1,2408,1));
            AllData.Add("53", new levelCell("第53关", new int[]{211,212,213,214,215}, 1,2529,1));
            AllData.Add("54", new levelCell("第54关", new int[]{216,217,218,219,220}, 1,2655,1));
            AllData.Add("55", new levelCell("第55关", new int[]{221,222,223,224,225}, 1,2788,1));
            AllData.Add("56", new levelCell("第56关", new int[]{226,227,228,229,230}, 1,2927,1));
            AllData.Add("57", new levelCell("第57关", new int[]{231,232,233,234,235}, 1,3073,1));
            AllData.Add("58", new levelCell("第58关", new int[]{236,237,238,239,240}, 1,3227,1));
            AllData.Add("59", new levelCell("第59关", new int[]{241,242,243,244,245}, 1,3389,1));
            AllData.Add("60", new levelCell("第60关", new int[]{246,247,248,249,250}, 1,3558,1));
            AllData.Add("61", new levelCell("第61关", new int[]{251,252,253,254,255}, 1,3736,1));
            AllData.Add("62", new levelCell("第62关", new int[]{256,257,258,259,260}, 1,3923,1));
            AllData.Add("63", new levelCell("第63关", new int[]{261,262,263,264,265}, 1,4119,1));
            AllData.Add("64", new levelCell("第64关", new int[]{266,267,268,269,270}, 1,4325,1));
            AllData.Add("65", new levelCell("第65关", new int[]{271,272,273,274,275}, 1,4541,1));
            AllData.Add("66", new levelCell("第66关", new int[]{276,277,278,279,280}, 1,4768,1));
            AllData.Add("67", new levelCell("第67关", new int[]{281,282,283,284,285}, 1,5006,1));
            AllData.Add("68", new levelCell("第68关", new int[]{286,287,288,289,290}, 1,5257,1));
            AllData.Add("69", new levelCell("第69关", new int[]{291,292,293,294,295}, 1,5520,1));
            AllData.Add("70", new levelCell("第70关", new int[]{296,297,298,299,300}, 1,5796,1));
            AllData.Add("71", new levelCell("第71关", new int[]{301,302,303,304,305}, 1,6085,1));
            AllData.Add("72", new levelCell("第72关", new int[]{306,307,308,309,310}, 1,6390,1));
            AllData.Add("73", new levelCell("第73关", new int[]{311,312,313,314,315}, 1,6709,1));
            AllData.Add("74", new levelCell("第74关", new int[]{316,317,318,319,320}, 1,7044,1));
            AllData.Add("75", new levelCell("第75关", new int[]{321,322,323,324,325}, 1,7397,1));
            AllData.Add("76", new levelCell("第76关", new int[]{326,327,328,329,330}, 1,7767,1));
            AllData.Add("77", new levelCell("第77关", new int[]{331,332,333,334,335}, 1,8155,1));
            AllData.Add("78", new levelCell("第78关", new int[]{336,337,338,339,340}, 1,8563,1));
            AllData.Add("79", new levelCell("第79关", new int[]{341,342,343,344,345}, 1,8991,1));
            AllData.Add("80", new levelCell("第80关", new int[]{346,347,348,349,350}, 1,9440,1));
            AllData.Add("81", new levelCell("第81关", new int[]{351,352,353,354,355}, 1,9912,1));
            AllData.Add("82", new levelCell("第82关", new int[]{356,357,358,359,360}, 1,10408,1));
            AllData.Add("83", new levelCell("第83关", new int[]{361,362,363,364,365}, 1,10928,1));
            AllData.Add("84", new levelCell("第84关", new int[]{366,367,368,369,370}, 1,11475,1));
            AllData.Add("85", new levelCell("第85关", new int[]{371,372,373,374,375}, 1,12048,1));
            AllData.Add("86", new levelCell("第86关", new int[]{376,377,378,379,380}, 1,12651,1));
            AllData.Add("87", new levelCell("第87关", new int[]{381,382,383,384,385}, 1,13283,1));
            AllData.Add("88", new levelCell("第88关", new int[]{386,387,388,389,390}, 1,13948,1));
            AllData.Add("89", new levelCell("第89关", new int[]{391,392,393,394,395}, 1,14645,1));
            AllData.Add("90", new levelCell("第90关", new int[]{396,397,398,399,400}, 1,15377,1));
            AllData.Add("91", new levelCell("第91关", new int[]{401,402,403,404,405}, 1,16146,1));
            AllData.Add("92", new levelCell("第92关", new int[]{406,407,408,409,410}, 1,16953,1));
            AllData.Add("93", new levelCell("第93关", new int[]{411,412,413,414,415}, 1,17801,1));
            AllData.Add("94", new levelCell("第94关", new int[]{416,417,418,419,420}, 1,18691,1));
            AllData.Add("95", new levelCell("第95关", new int[]{421,422,423,424,425}, 1,19626,1));
            AllData.Add("96", new levelCell("第96关", new int[]{426,427,428,429,430}, 1,20607,1));
            AllData.Add("97", new levelCell("第97关", new int[]{431,432,433,434,435}, 1,21637,1));
            AllData.Add("98", new levelCell("第98关", new int[]{436,437,438,439,440}, 1,22719,1));
            AllData.Add("99", new levelCell("第99关", new int[]{441,442,443,444,445}, 1,23855,1));
            // At level 100 the third int is 25048, about 125 times level 1's 200, which fits the
            // roughly 5% step per row compounded over 99 rows.
            AllData.Add("100", new levelCell("第100关", new int[]{446,447,448,449,450}, 1,25048,1));
            AllData.Add("101", new levelCell("第101关", new int[]{451,452,453,454,455}, 1,26300,1));
            AllData.Add("102", new levelCell("第102关", new int[]{456,457,458,459,460}, 1,27615,1));
            AllData.Add("103", new levelCell("第103关", new int[]{461,462,463,464,465}, 1,28996,1));
            AllData.Add("104", new levelCell("第104关", new int[]{466,467,468,469,470}, 1,30446,1));
            AllData.Add("105", new levelCell("第105关", new int[]{471,472,473,474,475}, 1,31968,1));
            AllData.Add("106", new levelCell("第106关", new int[]{476,477,478,479,480}, 1,33567,1));
            AllData.Add("107", new levelCell("第107关", new int[]{481,482,483,484,485}, 1,35245,1));
            AllData.Add("108", new levelCell("第108关", new int[]{486,487,488,489,490}, 1,37007,1));
            AllData.Add("109", new levelCell("第109关", new int[]{491,492,493,494,495}, 1,38857,1));
            AllData.Add("110", new levelCell("第110关", new int[]{496,497,498,499,500}, 1,40800,1));
            AllData.Add("111", new levelCell("第111关", new int[]{501,502,503,504,505}, 1,42840,1));
            AllData.Add("112", new levelCell("第112关", new int[]{506,507,508,509,510}, 1,44982,1));
            AllData.Add("113", new levelCell("第113关", new int[]{511,512,513,514,515}, 1,47231,1));
            AllData.Add("114", new levelCell("第114关", new int[]{516,517,518,519,520}, 1,49593,1));
            AllData.Add("115", new levelCell("第115关", new int[]{521,522,523,524,525}, 1,52073,1));
            AllData.Add("116", new levelCell("第116关", new int[]{526,527,528,529,530}, 1,54676,1));
            AllData.Add("117", new levelCell("第117关", new int[]{531,532,533,534,535}, 1,57410,1));
            AllData.Add("118", new levelCell("第118关", new int[]{536,537,538,539,540}, 1,60281,1));
            AllData.Add("119", new levelCell("第119关", new int[]{541,542,543,544,545}, 1,63295,1));
            AllData.Add("120", new levelCell("第120关", new int[]{546,547,548,549,550}, 1,66459,1));
            AllData.Add("121", new levelCell("第121关", new int[]{551,552,553,554,555}, 1,69782,1));
            AllData.Add("122", new levelCell("第122关", new int[]{556,557,558,559,560}, 1,73272,1));
            AllData.Add("123", new levelCell("第123关", new int[]{561,562,563,564,565}, 1,76935,1));
            AllData.Add("124", new levelCell("第124关", new int[]{566,567,568,569,570}, 1,80782,1));
            AllData.Add("125", new levelCell("第125关", new int[]{571,572,573,574,575}, 1,84821,1));
            AllData.Add("126", new levelCell("第126关", new int[]{576,577,578,579,580}, 1,89062,1));
            AllData.Add("127", new levelCell("第127关", new int[]{581,582,583,584,585}, 1,93515,1));
            AllData.Add("128", new levelCell("第128关", new int[]{586,587,588,589,590}, 1,98191,1));
            AllData.Add("129", new levelCell("第129关", new int[]{591,592,593,594,595}, 1,103100,1));
            AllData.Add("130", new levelCell("第130关", new int[]{596,597,598,599,600}, 1,108255,1));
            AllData.Add("131", new levelCell("第131关", new int[]{601,602,603,604,605}, 1,113668,1));
            AllData.Add("132", new levelCell("第132关", new int[]{606,607,608,609,610}, 1,119352,1));
            AllData.Add("133", new levelCell("第133关", new int[]{611,612,613,614,615}, 1,125319,1));
            AllData.Add("134", new levelCell("第134关", new int[]{616,617,618,619,620}, 1,131585,1));
            AllData.Add("135", new levelCell("第135关", new int[]{621,622,623,624,625}, 1,138164,1));
            AllData.Add("136", new levelCell("第136关", new int[]{626,627,628,629,630}, 1,145073,1));
            AllData.Add("137", new levelCell("第137关", new int[]{631,632,633,634,635}, 1,152326,1));
            AllData.Add("138", new levelCell("第138关", new int[]{636,637,638,639,640}, 1,159943,1));
            AllData.Add("139", new levelCell("第139关", new int[]{641,642,643,644,645}, 1,167940,1));
            AllData.Add("140", new levelCell("第140关", new int[]{646,647,648,649,650}, 1,176337,1));
            AllData.Add("141", new levelCell("第141关", new int[]{651,652,653,654,655}, 1,185153,1));
            AllData.Add("142", new levelCell("第142关", new int[]{656,657,658,659,660}, 1,194411,1));
            AllData.Add("143", new levelCell("第143关", new int[]{661,662,663,664,665}, 1,204132,1));
            AllData.Add("144", new levelCell("第144关", new int[]{666,667,668,669,670}, 1,214338,1));
            AllData.Add("145", new levelCell("第145关", new int[]{671,672,673,674,675}, 1,225055,1));
            AllData.Add("146", new levelCell("第146关", new int[]{676,677,678,679,680}, 1,236308,1));
            AllData.Add("147", new levelCell("第147关", new int[]{681,682,683,684,685}, 1,248123,1));
            AllData.Add("148", new levelCell("第148关", new int[]{686,687,688,689,690}, 1,260530,1));
            AllData.Add("149", new levelCell("第149关", new int[]{691,692,693,694,695}, 1,273556,1));
            // At level 150 the step between neighbouring rows is still about 5%: 273556 at level
            // 149 becomes 287234 here.
            AllData.Add("150", new levelCell("第150关", new int[]{696,697,698,699,700}, 1,287234,1));
            AllData.Add("151", new levelCell("第151关", new int[]{701,702,703,704,705}, 1,301595,1));
            AllData.Add("152", new levelCell("第152关", new int[]{706,707,708,709,710}, 1,316675,1));
            AllData.Add("153", new levelCell("第153关", new int[]{711,712,713,714,715}, 1,332509,1));
            AllData.Add("154", new levelCell("第154关", new int[]{716,717,718,719,720}, 1,349134,1));
            AllData.Add("155", new levelCell("第155关", new int[]{721,722,723,724,725}, 1,366591,1));
            AllData.Add("156", new levelCell("第156关", new int[]{726,727,728,729,730}, 1,384921,1));
            AllData.Add("157", new levelCell("第157关", new int[]{731,732,733,734,735}, 1,404167,1));
            AllData.Add("158", new levelCell("第158关", new int[]{736,737,738,739,740}, 1,424375,1));
            AllData.Add("159", new levelCell("第159关", new int[]{741,742,743,744,745}, 1,445594,1));
            AllData.Add("160", new levelCell("第160关", new int[]{746,747,748,749,750}, 1,467874,1));
            AllData.Add("161", new levelCell("第161关", new int[]{751,752,753,754,755}, 1,491267,1));
            AllData.Add("162", new levelCell("第162关", new int[]{756,757,758,759,760}, 1,515831,1));
            AllData.Add("163", new levelCell("第163关", new int[]{761,762,763,764,765}, 1,541622,1));
            AllData.Add("164", new levelCell("第164关", new int[]{766,767,768,769,770}, 1,568703,1));
            AllData.Add("165", new levelCell("第165关", new int[]{771,772,773,774,775}, 1,597138,1));
            AllData.Add("166", new levelCell("第166关", new int[]{776,777,778,779,780}, 1,626995,1));
            AllData.Add("167", new levelCell("第167关", new int[]{781,782,783,784,785}, 1,658345,1));
            AllData.Add("168", new levelCell("第168关", new int[]{786,787,788,789,790}, 1,691262,1));
            AllData.Add("169", new levelCell("第169关", new int[]{791,792,793,794,795}, 1,725826,1));
            AllData.Add("170", new levelCell("第170关", new int[]{796,797,798,799,800}, 1,762117,1));
            AllData.Add("171", new levelCell("第171关", new int[]{801,802,803,804,805}, 1,800223,1));
            AllData.Add("172", new levelCell("第172关", new int[]{806,807,808,809,810}, 1,840234,1));
            AllData.Add("173", new levelCell("第173关", new int[]{811,812,813,814,815}, 1,882245,1));
            AllData.Add("174", new levelCell("第174关", new int[]{816,817,818,819,820}, 1,926358,1));
            AllData.Add("175", new levelCell("第175关", new int[]{821,822,823,824,825}, 1,972676,1));
            // From this row, level 176, the third int passes one million (1021309); all values are
            // still int literals.
            AllData.Add("176", new levelCell("第176关", new int[]{826,827,828,829,830}, 1,1021309,1));
            AllData.Add("177", new levelCell("第177关", new int[]{831,832,833,834,835}, 1,1072375,1));
            AllData.Add("178", new levelCell("第178关", new int[]{836,837,838,839,840}, 1,1125994,1));
            AllData.Add("179", new levelCell("第179关", new int[]{841,842,843,844,845}, 1,1182293,1));
            AllData.Add("180", new levelCell("第180关", new int[]{846,847,848,849,850}, 1,1241408,1));
            AllData.Add("181", new levelCell("第181关", new int[]{851,852,853,854,855}, 1,1303478,1));
            AllData.Add("182", new levelCell("第182关", new int[]{856,857,858,859,860}, 1,1368652,1));
            AllData.Add("183", new levelCell("第183关", new int[]{861,862,863,864,865}, 1,1437085,1));
            AllData.Add("184", new levelCell("第184关", new int[]{866,867,868,869,870}, 1,1508939,1));
            AllData.Add("185", new levelCell("第185关", new int[]{871,872,873,874,875}, 1,1584386,1));
            AllData.Add("186", new levelCell("第186关", new int[]{876,877,878,879,880}, 1,1663605,1));
            AllData.Add("187", new levelCell("第187关", new int[]{881,882,883,884,885}, 1,1746786,1));
            AllData.Add("188", new levelCell("第188关", new int[]{886,887,888,889,890}, 1,1834125,1));
            AllData.Add("189", new levelCell("第189关", new int[]{891,892,893,894,895}, 1,1925831,1));
            AllData.Add("190", new levelCell("第190关", new int[]{896,897,898,899,900}, 1,2022123,1));
            AllData.Add("191", new levelCell("第191关", new int[]{901,902,903,904,905}, 1,2123229,1));
            AllData.Add("192", new levelCell("第192关", new int[]{906,907,908,909,910}, 1,2229390,1));
            AllData.Add("193", new levelCell("第193关", new int[]{911,912,913,914,915}, 1,2340860,1));
            AllData.Add("194", new levelCell("第194关", new int[]{916,917,918,919,920}, 1,2457903,1));
            AllData.Add("195", new levelCell("第195关", new int[]{921,922,923,924,925}, 1,2580798,1));
            AllData.Add("196", new levelCell("第196关", new int[]{926,927,928,929,930}, 1,2709838,1));
            AllData.Add("197", new levelCell("第197关", new int[]{931,932,933,934,935}, 1,2845330,1));
            AllData.Add("198", new levelCell("第198关", new int[]{936,937,938,939,940}, 1,2987596,1));
            AllData.Add("199", new levelCell("第199关", new int[]{941,942,943,944,945}, 1,3136976,1));
            // At level 200 the array ends at 950, which matches 5n-54 = 946 as its first entry,
            // and the third int has reached 3293825.
            AllData.Add("200", new levelCell("第200关", new int[]{946,947,948,949,950}, 1,3293825,1));
            AllData.Add("201", new levelCell("第201关", new int[]{951,952,953,954,955}, 1,3458516,1));
            AllData.Add("202", new levelCell("第202关", new int[]{956,957,958,959,960}, 1,3631442,1));
            AllData.Add("203", new levelCell("第203关", new int[]{961,962,963,964,965}, 1,3813014,1));
            AllData.Add("204", new levelCell("第204关", new int[]{966,967,968,969,970}, 1,4003665,1));
            AllData.Add("205", new levelCell("第205关", new int[]{971,972,973,974,975}, 1,4203848,1));
            AllData.Add("206", new levelCell("第206关", new int[]{976,977,978,979,980}, 1,4414040,1));
            AllData.Add("207", new levelCell("第207关", new int[]{981,982,983,984,985}, 1,4634742,1));
            AllData.Add("208", new levelCell("第208关", new int[]{986,987,988,989,990}, 1,4866480,1));
            AllData.Add("209", new levelCell("第209关", new int[]{991,992,993,994,995}, 1,5109804,1));
            AllData.Add("210", new levelCell("第210关", new int[]{996,997,998,999,1000}, 1,5365294,1));
            AllData.Add("211", new levelCell("第211关", new int[]{1001,1002,1003,1004,1005}, 1,5633558,1));
            AllData.Add("212", new levelCell("第212关", new int[]{1006,1007,1008,1009,1010}, 1,5915236,1));
            AllData.Add("213", new levelCell("第213关", new int[]{1011,1012,1013,1014,1015}, 1,6210998,1));
            AllData.Add("214", new levelCell("第214关", new int[]{1016,1017,1018,1019,1020}, 1,6521548,1));
            AllData.Add("215", new levelCell("第215关", new int[]{1021,1022,1023,1024,1025}, 1,6847625,1));
            AllData.Add("216", new levelCell("第216关", new int[]{1026,1027,1028,1029,1030}, 1,7190007,1));
            AllData.Add("217", new levelCell("第217关", new int[]{1031,1032,1033,1034,1035}, 1,7549507,1));
            AllData.Add("218", new levelCell("第218关", new int[]{1036,1037,1038,1039,1040}, 1,7926982,1));
            AllData.Add("219", new levelCell("第219关", new int[]{1041,1042,1043,1044,1045}, 1,8323332,1));
            AllData.Add("220", new levelCell("第220关", new int[]{1046,1047,1048,1049,1050}, 1,8739498,1));
            AllData.Add("221", new levelCell("第221关", new int[]{1051,1052,1053,1054,1055}, 1,9176473,1));
            AllData.Add("222", new levelCell("第222关", new int[]{1056,1057,1058,1059,1060}, 1,9635297,1));
            // From level 223 the third int passes ten million (10117061).
            AllData.Add("223", new levelCell("第223关", new int[]{1061,1062,1063,1064,1065}, 1,10117061,1));
            AllData.Add("224", new levelCell("第224关", new int[]{1066,1067,1068,1069,1070}, 1,10622915,1));
            AllData.Add("225", new levelCell("第225关", new int[]{1071,1072,1073,1074,1075}, 1,11154060,1));
            AllData.Add("226", new levelCell("第226关", new int[]{1076,1077,1078,1079,1080}, 1,11711763,1));
            AllData.Add("227", new levelCell("第227关", new int[]{1081,1082,1083,1084,1085}, 1,12297351,1));
            AllData.Add("228", new levelCell("第228关", new int[]{1086,1087,1088,1089,1090}, 1,12912219,1));
            AllData.Add("229", new levelCell("第229关", new int[]{1091,1092,1093,1094,1095}, 1,13557830,1));
            AllData.Add("230", new levelCell("第230关", new int[]{1096,1097,1098,1099,1100}, 1,14235721,1));
            AllData.Add("231", new levelCell("第231关", new int[]{1101,1102,1103,1104,1105}, 1,14947508,1));
            AllData.Add("232", new levelCell("第232关", new int[]{1106,1107,1108,1109,1110}, 1,15694883,1));
            AllData.Add("233", new levelCell("第233关", new int[]{1111,1112,1113,1114,1115}, 1,16479627,1));
            AllData.Add("234", new levelCell("第234关", new int[]{1116,1117,1118,1119,1120}, 1,17303608,1));
            AllData.Add("235", new levelCell("第235关", new int[]{1121,1122,1123,1124,1125}, 1,18168789,1));
            AllData.Add("236", new levelCell("第236关", new int[]{1126,1127,1128,1129,1130}, 1,19077228,1));
            AllData.Add("237", new levelCell("第237关", new int[]{1131,1132,1133,1134,1135}, 1,20031090,1));
            AllData.Add("238", new levelCell("第238关", new int[]{1136,1137,1138,1139,1140}, 1,21032644,1));
            AllData.Add("239", new levelCell("第239关", new int[]{1141,1142,1143,1144,1145}, 1,22084276,1));
            AllData.Add("240", new levelCell("第240关", new int[]{1146,1147,1148,1149,1150}, 1,23188490,1));
            AllData.Add("241", new levelCell("第241关", new int[]{1151,1152,1153,1154,1155}, 1,24347915,1));
            AllData.Add("242", new levelCell("第242关", new int[]{1156,1157,1158,1159,1160}, 1,25565310,1));
            AllData.Add("243", new levelCell("第243关", new int[]{1161,1162,1163,1164,1165}, 1,26843576,1));
            AllData.Add("244", new levelCell("第244关", new int[]{1166,1167,1168,1169,1170}, 1,28185755,1));
            AllData.Add("245", new levelCell("第245关", new int[]{1171,1172,1173,1174,1175}, 1,29595043,1));
            AllData.Add("246", new levelCell("第246关", new int[]{1176,1177,1178,1179,1180}, 1,31074795,1));
            AllData.Add("247", new levelCell("第247关", new int[]{1181,1182,1183,1184,1185}, 1,32628534,1));
            AllData.Add("248", new levelCell("第248关", new int[]{1186,1187,1188,1189,1190}, 1,34259961,1));
            AllData.Add("249", new levelCell("第249关", new int[]{1191,1192,1193,1194,1195}, 1,35972959,1));
            // Last row, so key "250" is the same number as RowNum. Its third int, 37771607, is
            // under 2% of int.MaxValue (2147483647), but at the roughly 5% step seen above, about
            // 80 more rows would carry it past what an int can hold.
            AllData.Add("250", new levelCell("第250关", new int[]{1196,1197,1198,1199,1200}, 1,37771607,1));
        }
    }
}
