using UnityEngine;

/// <summary>
/// Shows the ten deck cards; a slot's change button opens the collection to pick its new card.
/// </summary>
public class DeckWindow : MonoBehaviour {
	public CardView[] deckCards;
	public GameObject organaization;	//カード一覧ウインドウ
	public GameObject homeObj;
	public int changeNum;				//変更するデッキの場所
	public EndingSoundController soundController;

	public void RelodDeck(){
		GetState.GetDeckData();
		for(int i=0;i<deckCards.Length;i++){
			deckCards[i].InstanceCard(GlobalParam.PlayerDecks[i]);
		}
	}

	public void ChangeButton(int num){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		changeNum = num;
		GlobalParam.cardChamgeFlg = true;
		gameObject.SetActive(false);
		organaization.SetActive(true);
		organaization.GetComponent<OrganaizationController>().OpenWindow();
	}

	public void CloseButton(){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		GlobalParam.cardChamgeFlg = false;
		gameObject.SetActive(false);
		homeObj.SetActive(true);
	}
}
