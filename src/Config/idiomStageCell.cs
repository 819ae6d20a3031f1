/*
 * Holds one read-only row of idiom-stage data: six values fixed at construction, with the position
 * and zone values kept as raw strings and only upgrade held as a number.
 */
namespace Config
{
	public class idiomStageCell
	{
		/**
		* <summary>所有文字</summary>
		*/
		public readonly string allWords;
		/**
		* <summary>成语</summary>
		*/
		public readonly string idioms;
		/**
		* <summary>按钮正常状态X坐标</summary>
		*/
		public readonly string posX;
		/**
		* <summary>按钮正常状态Y坐标</summary>
		*/
		public readonly string posY;
		/**
		* <summary>显示范围</summary>
		*/
		public readonly string wordsZone;
		/**
		* <summary>升级天赋level</summary>
		*/
		public readonly int upgrade;

		/// <summary>
		/// Copies each argument into its same-named field without checks, so null or empty strings
		/// are kept exactly as given.
		/// </summary>
		public idiomStageCell(
			string allWords, 
			string idioms, 
			string posX, 
			string posY, 
			string wordsZone, 
			int upgrade) {
			this.allWords = allWords;
			this.idioms = idioms;
			this.posX = posX;
			this.posY = posY;
			this.wordsZone = wordsZone;
			this.upgrade = upgrade;
		}
	}
}
