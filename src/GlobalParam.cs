using UnityEngine;

/// <summary>
/// State shared by every scene; statics carry over scene loads.
/// </summary>
public static class GlobalParam {
	//ステップ
	public enum STEP {
		NONE,
		TITLE,
		TURTREAL,
		GAMESTANDBY,
		GAME,
		GAMEOVER,
		GAMEEND,
		ENDING,
	}
	public static STEP nowStep = STEP.NONE;
	public static STEP nextStep = STEP.NONE;

	//言語（0 日本語、1 英語）
	public enum Language {
		JAPAN = 0,
		ENGLISH = 1,
	}
	public static int langage;

	//プレイヤー情報
	public static int Gold;
	public static int PlayerLevel = 1;
	public static int PlayerExp;
	public static int PlayerStamina = 6;
	//初期デッキ（カードID）
	public static int[] PlayerDecks = {0,1,2,3,4,5,6,7,8,9};
	/// <summary>
	/// Per level: life, max cost, experience to the next level (0 at the top level). Row 0 is not used.
	/// </summary>
	public static int[,] PlayerStats = {
		{20,10,2000},
		{20,10,2000},
		{22,10,3000},
		{24,11,4500},
		{26,11,6000},
		{28,12,8000},
		{30,12,10000},
		{32,13,13000},
		{34,14,16000},
		{36,14,20000},
		{38,15,0},
	};
	//デッキのカード毎の所持数 {カードID, 所持数, 残り（全てデッキにあれば-1）}
	public static int[,] UseCardCount = new int[0,3];

	//バトル情報
	public static int MissionID;
	public static int Score;
	public static int difficulty;
	public static float gameTime;
	public static int trunNum;
	public static GameObject[] PlayerCardPos = new GameObject[6];
	public static GameObject[] EnemyCardPos = new GameObject[6];
	public static int[] PlayerUseDeckCards = new int[10];
	public static int[] EnemyUseDeckCards = new int[10];
	public static int PlayerMaxCost;
	public static int PlayerNowCost;
	public static int EnemyMaxCost;
	public static int EnemyNowCost;
	public static int PlayerMaxLife;
	public static int PlayerNowLife;
	public static int EnemyMaxLife;
	public static int EnemyNowLife;

	//フラグ
	public static bool PlayableFlg;
	public static bool TyutorealFlg;
	public static bool ShowTyutorealFlg;
	public static bool ListWindowShowFlg;
	public static bool cardChamgeFlg;
	public static bool audioFlg = true;
}
