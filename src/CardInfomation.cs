/*
 * A card's name, in the current language, and its stats from CardData.CardDatas fill the detail
 * window's labels. The use button shows only while GlobalParam.cardChamgeFlg is set, which
 * DeckWindow.ChangeButton turns on. UseButton writes the card in TargetObj into the deck slot at
 * deckWindow.changeNum, saves it and closes the collection, so TargetObj must hold a CardView
 * first.
 */
using UnityEngine;

/// <summary>
/// The collection's card detail window; in deck-change mode its use button puts the card into the
/// chosen deck slot.
/// </summary>
public class CardInfomation : MonoBehaviour {
	public GameObject TargetObj;		//選んだカード
	public UILabel nameText;
	public UILabel atText;
	public UILabel lifeText;
	public UILabel timeText;
	public UILabel costText;
	public GameObject useButton;
	public DeckWindow deckWindow;
	public OrganaizationController organaization;

	void CardInfo(int id){
		if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN){
			nameText.text = CardData.CardNameJp[id];
		}else{
			nameText.text = CardData.CardNameEn[id];
		}
		// For the Knight (id 2) this gives "AT 3", "LIFE 7", "TIME 2" and "COST 3".
		atText.text = "AT " + CardData.CardDatas[id,2];
		lifeText.text = "LIFE " + CardData.CardDatas[id,3];
		timeText.text = "TIME " + CardData.CardDatas[id,4];
		costText.text = "COST " + CardData.CardDatas[id,6];
	}

	//使えないカード（デッキ変更中でない時も）は使用ボタンを出さない
	public void NotUseButton(bool flg){
		useButton.SetActive(GlobalParam.cardChamgeFlg && !flg);
	}

	public void UseButton(){
		int num = deckWindow.changeNum;
		GlobalParam.PlayerDecks[num] = TargetObj.GetComponent<CardView>().cardID;
		// The key carries the slot number, e.g. "DeckCard3" for changeNum 3, and the save follows
		// at once.
		PlayerPrefs.SetInt("DeckCard"+num,GlobalParam.PlayerDecks[num]);
		PlayerPrefs.Save();
		organaization.CloseWindow();
	}
}
