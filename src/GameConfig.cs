using UnityEngine;

public class GameConfig {
		/// <summary>
		/// Zero-based: 15 is the sixteenth level, and the Next button stays hidden there.
		/// </summary>
		public const int MAX_LEVEL_INDEX = 15; //最大关卡数 begin fro 0
		public const int EVALUATION_GUIDE_LEVEL = 4; //第一次弹出评论界面的关卡
}
