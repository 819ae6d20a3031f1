/*
 * Builds a fixed equipment table in code and serves it through one shared instance that is created
 * on first use. The first call to getInstace constructs the object and runs InitData, which fills
 * AllData, and every later call returns that same object. Callers look rows up with getCell, and a
 * missing key gives null. Each row is an EquipmentInfoCell whose fields are set once in its
 * constructor.
 */
using System.Collections.Generic;

namespace Config
{
	public class EquipmentInfoConfig
	{
		private static EquipmentInfoConfig _inst;


		/// <summary>
		/// This is a literal that is not computed from AllData; it matches the 17 rows added in
		/// InitData only as long as both are edited together.
		/// </summary>
		public readonly int RowNum = 17;
		public Dictionary<string, EquipmentInfoCell> AllData;
		private EquipmentInfoConfig()
		{

		}

		/// <summary>
		/// The null check makes InitData run once, on the first call; after that the cached _inst
		/// and its dictionary are returned unchanged.
		/// </summary>
		public static EquipmentInfoConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new EquipmentInfoConfig();
			_inst.InitData();
			return _inst;
		}


		/// <summary>
		/// A null key makes Dictionary.TryGetValue throw ArgumentNullException, while an unknown
		/// key just leaves retValue null.
		/// </summary>
		public EquipmentInfoCell getCell(string key)
		{
			EquipmentInfoCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// The int key is turned into its decimal string, so getCell(5) looks up "5"; a padded
		/// string such as "05" would never match.
		/// </summary>
		public EquipmentInfoCell getCell(int key)
		{
			EquipmentInfoCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, EquipmentInfoCell>();
			// Dictionary.Add throws ArgumentException on a repeated key, so each new row needs a
			// key not used above; here every key equals the row's equip_id.
			AllData.Add("1",new EquipmentInfoCell(1,"Profit(lv.1)","Profit_desc",1,0.05f,1f,0,1));
			AllData.Add("2",new EquipmentInfoCell(2,"Profit(lv.2)","Profit_desc",1,0.1f,50f,0,2));
			AllData.Add("3",new EquipmentInfoCell(3,"Profit(lv.3)","Profit_desc",1,0.2f,550f,0,3));
			AllData.Add("4",new EquipmentInfoCell(4,"Profit(lv.4)","Profit_desc",1,0.4f,110000f,0,4));
			// equip_price has to be read together with equip_price_unit: row 4 stores 110000 with
			// unit 0 while row 5 stores 13 with unit 2, so comparing the raw floats alone gives
			// the wrong order.
			AllData.Add("5",new EquipmentInfoCell(5,"Profit(lv.5)","Profit_desc",1,0.7f,13f,2,5));
			AllData.Add("6",new EquipmentInfoCell(6,"Profit(lv.6)","Profit_desc",1,1.1f,1.3f,3,6));
			AllData.Add("7",new EquipmentInfoCell(7,"Profit(lv.7)","Profit_desc",1,1.6f,18f,3,7));
			AllData.Add("8",new EquipmentInfoCell(8,"Profit(lv.8)","Profit_desc",1,2.25f,220f,3,8));
			AllData.Add("9",new EquipmentInfoCell(9,"Discount(lv.1)","Discount_desc",2,0.05f,8f,0,1));
			AllData.Add("10",new EquipmentInfoCell(10,"Discount(lv.2)","Discount_desc",2,0.15f,5000f,0,2));
			AllData.Add("11",new EquipmentInfoCell(11,"Discount(lv.3)","Discount_desc",2,0.25f,1f,2,3));
			AllData.Add("12",new EquipmentInfoCell(12,"Discount(lv.4)","Discount_desc",2,0.35f,85f,2,4));
			AllData.Add("13",new EquipmentInfoCell(13,"Discount(lv.5)","Discount_desc",2,0.5f,28f,3,5));
			AllData.Add("14",new EquipmentInfoCell(14,"Discount(lv.6)","Discount_desc",2,0.55f,451.793f,3,6));
			AllData.Add("15",new EquipmentInfoCell(15,"Discount(lv.7)","Discount_desc",2,0.6f,18.025f,4,7));
			AllData.Add("16",new EquipmentInfoCell(16,"Discount(lv.8)","Discount_desc",2,0.65f,183.296f,4,8));
			// Row 17 has equip_type 1 like rows 1 to 8, even though it is added after the type 2
			// rows, so the key order does not group rows by type.
			AllData.Add("17",new EquipmentInfoCell(17,"Profit(lv.9)","Profit_desc",1,5f,29.073f,4,9));
		}
	}

/*===============config bean=========================*/
	public class EquipmentInfoCell
	{
		public readonly int equip_id ;
		public readonly string equip_name ;
		public readonly string equip_desc ;
		public readonly int equip_type ;
		public readonly float equip_value ;
		public readonly float equip_price ;
		public readonly int equip_price_unit ;
		public readonly int equip_level ;
		public EquipmentInfoCell(int equip_id,string equip_name,string equip_desc,int equip_type,float equip_value,float equip_price,int equip_price_unit,int equip_level)
		{
			this.equip_id = equip_id;
			this.equip_name = equip_name;
			this.equip_desc = equip_desc;
			this.equip_type = equip_type;
			this.equip_value = equip_value;
			this.equip_price = equip_price;
			this.equip_price_unit = equip_price_unit;
			this.equip_level = equip_level;
		}
	}
}
