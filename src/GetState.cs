using UnityEngine;

/// <summary>
/// Loads saved player data, the mission's enemy and the deck into GlobalParam.
/// </summary>
public static class GetState {

	//プレイヤーのレベル情報を取得
	public static void GetPlayerState(){
		if(PlayerPrefs.HasKey("PlayerLevel")){
			GlobalParam.PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
		}
		if(PlayerPrefs.HasKey("PlayerExp")){
			GlobalParam.PlayerExp = PlayerPrefs.GetInt("PlayerExp");
		}
		if(PlayerPrefs.HasKey("PlayerStamina")){
			GlobalParam.PlayerStamina = PlayerPrefs.GetInt("PlayerStamina");
		}
		GlobalParam.PlayerMaxLife = GlobalParam.PlayerStats[GlobalParam.PlayerLevel,0];
		GlobalParam.PlayerNowLife = GlobalParam.PlayerMaxLife;
		GlobalParam.PlayerMaxCost = GlobalParam.PlayerStats[GlobalParam.PlayerLevel,1];
		GlobalParam.PlayerUseDeckCards = (int[])GlobalParam.PlayerDecks.Clone();
	}

	//ミッションの敵情報を取得
	public static void GetEnemyData(){
		int id = GlobalParam.MissionID;
		GlobalParam.EnemyMaxLife = EnemyData.MissionData[id,0];
		GlobalParam.EnemyNowLife = GlobalParam.EnemyMaxLife;
		GlobalParam.EnemyMaxCost = EnemyData.MissionData[id,1];
		for(int i=0;i<GlobalParam.EnemyUseDeckCards.Length;i++){
			GlobalParam.EnemyUseDeckCards[i] = EnemyData.MissionData[id,3+i];
		}
	}

	/// <summary>
	/// The saved deck ("DeckCard"+slot) over the starter deck, then per card {ID, owned, owned copies
	/// left out of the deck, or -1 when every owned copy is in it}.
	/// </summary>
	public static void GetDeckData(){
		for(int i=0;i<GlobalParam.PlayerDecks.Length;i++){
			if(PlayerPrefs.HasKey("DeckCard"+i)){
				GlobalParam.PlayerDecks[i] = PlayerPrefs.GetInt("DeckCard"+i);
			}
		}
		int cardNum = CardData.CardDatas.GetLength(0);
		GlobalParam.UseCardCount = new int[cardNum,3];
		for(int id=0;id<cardNum;id++){
			int haveNum = PlayerPrefs.GetInt("CardID"+id);
			int left = haveNum;
			foreach(int deckCard in GlobalParam.PlayerDecks){
				if(deckCard == id){ left--; }
			}
			GlobalParam.UseCardCount[id,0] = id;
			GlobalParam.UseCardCount[id,1] = haveNum;
			GlobalParam.UseCardCount[id,2] = left > 0 ? left : -1;
		}
	}
}
