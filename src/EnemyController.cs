using UnityEngine;

/// <summary>
/// The enemy's turn: places the affordable cards of its deck into free slots of their row.
/// </summary>
public class EnemyController : MonoBehaviour {
	public CardChoose cardChoose;

	public void CallAI(){
		int deckNum = GlobalParam.EnemyUseDeckCards.Length;
		//ターン毎にデッキの別のカードから見ていく
		for(int i=0;i<deckNum;i++){
			int id = GlobalParam.EnemyUseDeckCards[(GlobalParam.trunNum + i) % deckNum];
			if(id < 0 || CardData.CardDatas[id,6] > GlobalParam.EnemyNowCost){ continue; }
			int pos = CardChoose.FreeSlot(GlobalParam.EnemyCardPos, CardData.CardDatas[id,1]);
			if(pos < 0){ continue; }
			GlobalParam.EnemyNowCost -= CardData.CardDatas[id,6];
			cardChoose.PutCard("Enemy", pos, id);
		}
		cardChoose.GetComponent<BattleUIController>().ShowCost("Enemy");
	}
}
