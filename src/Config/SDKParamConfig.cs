/*
 * Holds one row of string settings for the SDKs, built on the first getInstace call and then
 * shared. The row is stored under key "1", so getCell("1") or getCell(1) returns it and any other
 * key gives null. Separate fields keep the Android and iOS identifiers apart, so callers pick the
 * set that matches the platform they run on.
 */
using System.Collections.Generic;

namespace Config
{
	public class SDKParamConfig
	{
		private static SDKParamConfig _inst;


		/// <summary>
		/// One row is added in InitData, matching this literal.
		/// </summary>
		public readonly int RowNum = 1;
		public Dictionary<string, SDKParamCell> AllData;
		private SDKParamConfig()
		{

		}

		public static SDKParamConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new SDKParamConfig();
			_inst.InitData();
			return _inst;
		}


		public SDKParamCell getCell(string key)
		{
			SDKParamCell retValue = null;
			AllData.TryGetValue(key, out retValue);
			return retValue;
		}

		/// <summary>
		/// getCell(0) returns null, because the only row is stored under "1" and not "0".
		/// </summary>
		public SDKParamCell getCell(int key)
		{
			SDKParamCell retValue = null;
			AllData.TryGetValue(key.ToString(), out retValue);
			return retValue;
		}

		private void InitData()
		{
			AllData = new Dictionary<string, SDKParamCell>();
			// The arguments go in constructor order: TD_appId, TD_channelId, CSJ_AdsClassName,
			// then the three Android strings, then the three iOS strings, so adding or reordering
			// a field means changing both this call and the constructor.
			AllData.Add("1",new SDKParamCell("YOUR_TALKINGDATA_APP_ID","TalkingData","com.quararix.toutiaoads.Ads","YOUR_CSJ_APP_ID_ANDROID","YOUR_CSJ_REWARD_ID_ANDROID","YOUR_CSJ_FULLSCREEN_ID_ANDROID","YOUR_CSJ_APP_ID_IOS","YOUR_CSJ_REWARD_ID_IOS","YOUR_CSJ_FULLSCREEN_ID_IOS"));
		}
	}

/*===============config bean=========================*/
	public class SDKParamCell
	{
		public readonly string TD_appId ;
		public readonly string TD_channelId ;
		/// <summary>
		/// Holds a fully qualified class name in dotted form, not an identifier like the other CSJ_
		/// fields.
		/// </summary>
		public readonly string CSJ_AdsClassName ;
		public readonly string CSJ_AppIDAndroid ;
		public readonly string CSJ_RewardIDAndroid ;
		public readonly string CSJ_FullScreenIDAndroid ;
		public readonly string CSJ_AppIDIOS ;
		public readonly string CSJ_RewardIDIOS ;
		public readonly string CSJ_FullScreenIDIOS ;
		public SDKParamCell(string TD_appId,string TD_channelId,string CSJ_AdsClassName,string CSJ_AppIDAndroid,string CSJ_RewardIDAndroid,string CSJ_FullScreenIDAndroid,string CSJ_AppIDIOS,string CSJ_RewardIDIOS,string CSJ_FullScreenIDIOS)
		{
			this.TD_appId = TD_appId;
			this.TD_channelId = TD_channelId;
			this.CSJ_AdsClassName = CSJ_AdsClassName;
			this.CSJ_AppIDAndroid = CSJ_AppIDAndroid;
			this.CSJ_RewardIDAndroid = CSJ_RewardIDAndroid;
			this.CSJ_FullScreenIDAndroid = CSJ_FullScreenIDAndroid;
			this.CSJ_AppIDIOS = CSJ_AppIDIOS;
			this.CSJ_RewardIDIOS = CSJ_RewardIDIOS;
			this.CSJ_FullScreenIDIOS = CSJ_FullScreenIDIOS;
		}
	}
}
