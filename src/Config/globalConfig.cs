using System.Collections.Generic;

namespace Config
{
	/// <summary>
	/// Global constants. Callers read the named members of the one instance; there are no rows.
	/// Times are in seconds, costs in diamonds.
	/// </summary>
	public class globalConfig
	{
		private static globalConfig _inst;


		/// <summary>Diamonds for the free level-up offer (UIGunLevelUp).</summary>
		public readonly int FreeUpGradeGunDiamond = 10;
		/// <summary>Cooldown between two free level-up offers (PowerUpMgr).</summary>
		public readonly int FreeUpGradeGunTime = 300;
		/// <summary>Diamonds for the 4x offline reward (UIOffline) and the 3x stage reward (UILevelClear).</summary>
		public readonly int GetOffLineConsumeDiamond = 20;
		/// <summary>Length of one speed-up (UISpeedup; at most 12 are stored).</summary>
		public readonly float SpeedAddTime = 120f;
		/// <summary>Diamonds for one speed-up (UISpeedup).</summary>
		public readonly int SpeedConsumeDiamond = 10;
		/// <summary>The new-gun page (UILevelUp) opens once the highest gun id is above this.</summary>
		public readonly int ShowUpLevelPanelNeedLv = 4;
		/// <summary>Wait added to the shop's free-gun ad offer after it is taken (ShopItem).</summary>
		public readonly float FreeGetGunTime = 300f;
		/// <summary>Seconds the ad-wait page waits, plus 2, for a rewarded ad to load (ThirdPartAds).</summary>
		public readonly float WaitingUITime = 3f;

		private globalConfig()
		{

		}

		public static globalConfig getInstace()	
		{
			if(null != _inst)
				return _inst;

			_inst = new globalConfig();
			return _inst;
		}
	}
}
