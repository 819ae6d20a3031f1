/*
 * Builds one shared table mapping the keys "1" to "10" to clip names on first use. getCell returns
 * the row, or null when no row has that key.
 */
using System.Collections.Generic;

namespace Config
{
	/// <summary>
	/// Sound table keyed "1" upward; resource is the clip name under Resources/Audio/,
	/// the same names the game passes to SoundMgr.PlaySound(string).
	/// </summary>
	public class soundConfig
	{
		private static soundConfig _inst;


		/// <summary>
		/// Matches the ten rows added in InitData, but nothing checks this.
		/// </summary>
		public readonly int RowNum = 10;
		public Dictionary<string, soundCell> AllData;
		private soundConfig()
		{

		}

		public static soundConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new soundConfig();
			_inst.InitData();
			return _inst;
		}


		public soundCell getCell(string key)
		{
			soundCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// Converts with ToString, so 3 returns the row for "merge_gun" and 0 returns null.
		/// </summary>
		public soundCell getCell(int key)
		{
			soundCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, soundCell>();
			AllData.Add("1",new soundCell("button"));
			AllData.Add("2",new soundCell("buygun"));
			AllData.Add("3",new soundCell("merge_gun"));
			AllData.Add("4",new soundCell("unlock_gun"));
			AllData.Add("5",new soundCell("level_up"));
			AllData.Add("6",new soundCell("ui_get_reward"));
			AllData.Add("7",new soundCell("right"));
			AllData.Add("8",new soundCell("wrong"));
			AllData.Add("9",new soundCell("win"));
			AllData.Add("10",new soundCell("lose"));
		}
	}

/*===============config bean=========================*/
	public class soundCell
	{
		/// <summary>
		/// Bare names with no folder or file extension.
		/// </summary>
		public readonly string resource ;
		public soundCell(string resource)
		{
			this.resource = resource;
		}
	}
}
