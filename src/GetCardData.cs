using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The owned cards: every card whose "CardID"+ID count is above 0.
/// </summary>
public class GetCardData : MonoBehaviour {
	public List<CardListData> cardDataList = new List<CardListData>();

	public void GetCardList(){
		cardDataList.Clear();
		for(int id=0;id<CardData.CardDatas.GetLength(0);id++){
			int haveNum = PlayerPrefs.GetInt("CardID"+id);
			if(haveNum > 0){
				cardDataList.Add(new CardListData(id,haveNum));
			}
		}
	}
}
