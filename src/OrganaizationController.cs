/*
 * Shows the player's card collection as a four-column grid, and a tap on a card opens a detail
 * window for it. Each tab, sort or open call first clears the grid with CardDell, then rebuilds it
 * with GenerateCard. GenerateCard places at most 20 cards per call and schedules itself again
 * until the list is done. Update tells a tap from a drag by press time and touch movement. A
 * global flag keeps the detail window from opening twice.
 */
using UnityEngine;

public class OrganaizationController : MonoBehaviour {
	public GameObject listCardObj;
	public GameObject Grid;

	public GetCardData getCardData;

	public GameObject StartChooseCard;
	public float margin;
	public float lineMargin;

	private bool activeFlg;
	public Camera cam;
	private RaycastHit hit;

	private GameObject targetGameObject;

	public GameObject CardWindow;

	private float tapAddTime;
	/// <summary>
	/// A release counts as a tap only if the press on a card lasted less than this many seconds.
	/// </summary>
	private float tapTime = 0.15f;
	/// <summary>
	/// At -1 every card is shown; any other value shows only cards whose second CardDatas column
	/// equals it, and the tab buttons set it to 0 or 1.
	/// </summary>
	public int posType = -1;

	public UILabel SortText;
	public GameObject deckWindow;
	public GameObject playerStatePlate;

	public EndingSoundController soundController;

	public UILabel haveNumber;

	public GameObject scroolViwe;

	private Touch tch;
	private float tchMovePos;

	private bool openWindowFlg;

	/// <summary>
	/// ContinueCount is the list index where the next batch resumes; TotalShowCount counts the
	/// cards placed so far and fixes each card's grid cell.
	/// </summary>
	private int ContinueCount;
	private int TotalShowCount;
	private int sortType;
	/// <summary>
	/// Holds the grid's starting cellHeight, read once on the first build, so each rebuild adds to
	/// that first value and not to its own last result.
	/// </summary>
	private float gridCellHeight = -1;

	public GameObject homeObj;

	void Update () {
		if(Input.GetMouseButton(0)){
			if(!activeFlg){
				activeFlg = true;

				// Only on the first frame of a press: the object under the pointer within 1000
				// units is remembered for the release check.
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				// A mouse press with no touch reads no movement (Input.GetTouch(0) would throw).
				tchMovePos = 0;
				if(Input.touchCount > 0){
					tch = Input.GetTouch(0);
					tchMovePos = tch.deltaPosition.y;
				}

				if(Physics.Raycast(ray, out hit ,1000)){
					targetGameObject = hit.collider.gameObject;
				}
			}else{
				if(targetGameObject != null && targetGameObject.tag == "ListCard")
					tapAddTime += Time.deltaTime;
			}
		}else{
			if(activeFlg){
				// A release opens the card only if the press began on a list card, the vertical
				// touch delta was under 2, and the hold was shorter than tapTime.
				if(targetGameObject != null && tchMovePos < 2 && targetGameObject.tag == "ListCard" && tapAddTime < tapTime && !openWindowFlg){
					CardClick();
					soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
				}

				activeFlg = false;
				tapAddTime = 0;
				targetGameObject = null;
			}
		}
	}

	void CardClick(){
		// Ignored while a detail window is marked open; WindowClose clears the flag 0.4 s after
		// closing.
		if(!GlobalParam.ListWindowShowFlg){
			soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
			CardWindow.SetActive(true);
			CardWindow.GetComponent<CardInfomation>().TargetObj = targetGameObject;
			CardWindow.SendMessage("CardInfo",targetGameObject.GetComponent<CardView>().cardID);
			GlobalParam.ListWindowShowFlg = true;

			CardWindow.GetComponent<CardInfomation>().NotUseButton(targetGameObject.GetComponent<CardView>().NotUseFlg);
		}
	}


	void GenerateCard(){
		int possibleNum = 0;
		// Integer division groups missions in threes: missions 0 to 2 give chapter 1, and missions
		// 3 to 5 give chapter 2.
		float nowChapter = PlayerPrefs.GetInt("CarrentMisson") / 3 + 1;

		// The total after the slash counts gacha rows whose third column is at most the current
		// chapter.
		for(int j = 0;j < GatyaData.NormalGatyaDatas.GetLength(0);j ++){
			if(nowChapter >= GatyaData.NormalGatyaDatas[j,2]){
				possibleNum +=1;
			}
		}

		haveNumber.text = getCardData.cardDataList.Count + " / " + possibleNum;

		int instanceCount = 0;

		for(int i = ContinueCount;i < getCardData.cardDataList.Count;i ++){
			// The cell comes from the count already shown: TotalShowCount 5 gives row 1, column 1,
			// one margin right of the start marker and one lineMargin below it.
			float lineNum = Mathf.Floor(TotalShowCount/4);
			float rowNum = Mathf.Floor(TotalShowCount%4);

			// After 20 cards the loop saves its index and resumes 0.15 s later, spreading a large
			// collection over several frames.
			if(instanceCount >= 20){
				ContinueCount = i;
				instanceCount = 0;
				Invoke("GenerateCard",0.15f);
				break;
			}

			if(CardData.CardDatas[getCardData.cardDataList[i].CARDID,1] == posType || posType == -1){

				Vector3 createPos = new Vector3(StartChooseCard.transform.position.x + rowNum * margin,StartChooseCard.transform.position.y - (int)lineNum * lineMargin,StartChooseCard.transform.position.z);
				GameObject createObject = Instantiate(listCardObj,createPos,listCardObj.transform.rotation) as GameObject;

				createObject.transform.parent = Grid.transform;
				createObject.transform.localScale = new Vector3 (1, 1,1);
				createObject.GetComponent<CardView> ().InstanceCard (getCardData.cardDataList [i].CARDID);
				if (GlobalParam.cardChamgeFlg) {
					createObject.GetComponent<CardView> ().ShowHaveText (getCardData.cardDataList [i].HAVENUM, true);
				} else {
					createObject.GetComponent<CardView> ().ShowHaveText (getCardData.cardDataList [i].HAVENUM, false);
				}


				instanceCount ++;
				TotalShowCount ++;
			}
		}

		// Runs after every batch; cellHeight is the grid's own height plus (lines - 3) * lineMargin
		// for all lines shown so far.
		float lineTotalNum = Mathf.Floor(TotalShowCount/4);
		if(gridCellHeight < 0){ gridCellHeight = Grid.GetComponent<UIGrid>().cellHeight; }
		Grid.GetComponent<UIGrid>().cellHeight = gridCellHeight + ((int)lineTotalNum - 3) * lineMargin;
	}

	public void WindowClose(){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		CardWindow.SetActive(false);
		Invoke("FlgDown",0.4f);
	}

	void FlgDown(){
		GlobalParam.ListWindowShowFlg = false;
	}

	public void AllTabButton(){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		posType = -1;
		CardDell();
		Invoke("GenerateCard",0.2f);
	}

	public void FrontTabButton(){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		posType = 0;
		CardDell();
		GenerateCard();
	}

	public void BackTabButton(){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		posType = 1;
		CardDell();
		GenerateCard();
	}

	public void SrotChange(){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		// The counter rises before the switch, so the first press sorts by attack; case 5 resets
		// it to -1, so the cycle runs 1 to 5 and then 0.
		sortType ++;
		switch(sortType){
		case 0:
			getCardData.cardDataList.Sort(CardListData.CompareCARDIDDesc);
			SortText.text = "卡牌ID";
			break;
		case 1:
			getCardData.cardDataList.Sort(CardListData.CompareATDesc);
			SortText.text = "攻击力";
			break;
		case 2:
			getCardData.cardDataList.Sort(CardListData.CompareLifeDesc);
			SortText.text = "生命值";
			break;
		case 3:
			getCardData.cardDataList.Sort(CardListData.CompareCostDesc);
			SortText.text = "费用";
			break;
		case 4:
			getCardData.cardDataList.Sort(CardListData.CompareSpeedAsc);
			SortText.text = "行动力";
			break;
		case 5:
			getCardData.cardDataList.Sort(CardListData.CompareRearityDesc);
			SortText.text = "稀有性";
			sortType = -1;
			break;
		}

		CardDell();
		GenerateCard();
	}

	/// <summary>
	/// Resets paging counters and cancels a build still waiting; Destroy is deferred, so an
	/// immediate GenerateCard still finds the old cards under Grid until the frame ends.
	/// </summary>
	void CardDell(){
		CancelInvoke("GenerateCard");
		ContinueCount = 0;
		TotalShowCount = 0;

		CardView[] cardViews = Grid.GetComponentsInChildren<CardView>();
		foreach (CardView cardView in cardViews)
			Destroy(cardView.gameObject);
	}

	public void CloseWindow(){
		// In card-change mode the list returns to a reloaded deck window; otherwise it returns to
		// home, shows the player plate and asks home to show an ad.
		if (GlobalParam.cardChamgeFlg) {
			gameObject.SetActive (false);
			deckWindow.SetActive (true);
			deckWindow.GetComponent<DeckWindow>().RelodDeck();
		} else {
			playerStatePlate.SetActive (true);

			homeObj.SetActive(true);
			homeObj.SendMessage("ShowAd");

			gameObject.SetActive (false);
			GlobalParam.cardChamgeFlg = false;
		}
		CardWindow.SetActive(false);
		GlobalParam.ListWindowShowFlg = false;
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
	}

	public void OpenWindow(){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		CardDell();
		Invoke("GenerateCard",0.5f);
	}
}
