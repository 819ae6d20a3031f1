/*
 * Immutable row for a level: the constructor copies each argument into a readonly field, but Stage
 * keeps the caller's array, so its elements remain writable.
 */
namespace Config{
	public class levelCell{
		public readonly string NameKey;
		public readonly int[] Stage;
		public readonly int Pass_Monster;
		public readonly int Award_Coin;
		public readonly float LevelAddDamageScale;
		public levelCell(string NameKey,int[] Stage,int Pass_Monster,int Award_Coin,float LevelAddDamageScale)
		{
			this.NameKey=NameKey;
			this.Stage=Stage;
			this.Pass_Monster=Pass_Monster;
			this.Award_Coin=Award_Coin;
			this.LevelAddDamageScale=LevelAddDamageScale;
		}
	}
}
