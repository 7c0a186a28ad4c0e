/*
 * During the GAME step this keeps every hand spot filled, cycling through
 * GlobalParam.PlayerUseDeckCards, and turns a short press and release into a tap on whatever the
 * camera ray hit. A tap on a hand card selects it if its cost is affordable and its row still has
 * a free player slot; a following tap on a free slot of that row spends the cost, places a field
 * card through PutCard and destroys the hand card, so the next Update deals a new one. Field state
 * and cost live in GlobalParam, shared with the enemy side, which also places cards through
 * PutCard. Start must run before Update, and BattleUIController and BattleController must be on
 * the same object.
 */
using UnityEngine;

/// <summary>
/// The player's hand: deals it from the deck, takes a tap on an affordable hand card and then on a
/// free slot of its row, and places the card there.
/// </summary>
public class CardChoose : MonoBehaviour {
	public GameObject activeCardObj;	//場に出すカードのプレハブ
	public GameObject chooseCardObj;	//手札のプレハブ
	public GameObject[] handPos;		//手札の位置
	public GameObject window;			//カード選択中のウインドウ
	public Camera cam;
	public EndingSoundController soundController;

	/// <summary>
	/// A null entry marks an empty hand spot; a destroyed card also compares equal to null under
	/// Unity's ==, so it is refilled.
	/// </summary>
	private GameObject[] hand;
	/// <summary>
	/// Only ever increases; the modulo at the point of use keeps the deck index in range.
	/// </summary>
	private int deckCount;
	private GameObject chooseCard;		//選択中の手札
	private BattleUIController battleUI;

	private bool activeFlg;
	private RaycastHit hit;
	private GameObject targetGameObject;
	private float tapAddTime;
	/// <summary>
	/// The longest hold, in seconds, that still counts as a tap.
	/// </summary>
	private float tapTime = 0.15f;

	void Start () {
		battleUI = GetComponent<BattleUIController>();
		hand = new GameObject[handPos.Length];
	}

	void Update () {
		if(GlobalParam.nowStep != GlobalParam.STEP.GAME){ return; }

		//手札を配る（デッキは順に繰り返す）
		for(int i=0;i<hand.Length;i++){
			if(hand[i] == null){
				// The deck repeats: with three deck cards, counts 0, 1, 2, 3 pick indices 0, 1, 2,
				// 0.
				int id = GlobalParam.PlayerUseDeckCards[deckCount % GlobalParam.PlayerUseDeckCards.Length];
				deckCount ++;
				hand[i] = Instantiate(chooseCardObj,handPos[i].transform.position,chooseCardObj.transform.rotation) as GameObject;
				hand[i].GetComponent<CardView>().InstanceCard(id);
			}
		}

		//タップ（短く押して離した時）
		if(Input.GetMouseButton(0)){
			if(!activeFlg){
				activeFlg = true;
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				// Only the first frame of a press casts a ray, up to 1000 units; a miss leaves the
				// target null, so the release does nothing.
				if(Physics.Raycast(ray, out hit ,1000)){
					targetGameObject = hit.collider.gameObject;
				}
			}else{
				// Later frames of the same press add up the hold time.
				tapAddTime += Time.deltaTime;
			}
		}else if(activeFlg){
			// On release the tap fires only if something was hit, the hold was under 0.15 s and
			// play is allowed; the state is reset either way.
			if(targetGameObject != null && tapAddTime < tapTime && GlobalParam.PlayableFlg){
				Tap(targetGameObject);
			}
			activeFlg = false;
			tapAddTime = 0;
			targetGameObject = null;
		}
	}

	void Tap(GameObject obj){
		if(obj.tag == "ChooseCard"){
			int id = obj.GetComponent<CardView>().cardID;
			// Column 6 is the cost and column 1 the row; the Dragon (id 6) needs PlayerNowCost of
			// at least 6 and a free front slot.
			if(CardData.CardDatas[id,6] <= GlobalParam.PlayerNowCost && FreeSlot(GlobalParam.PlayerCardPos, CardData.CardDatas[id,1]) >= 0){
				chooseCard = obj;
				window.SetActive(true);
				soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
			}
		}else if(chooseCard != null){
			int id = chooseCard.GetComponent<CardView>().cardID;
			// Gives -1 for any object that is not a player slot, and the checks below reject it.
			int pos = System.Array.IndexOf(battleUI.PlayerTarget, obj);
			//選んだカードの列の空いている場所のみ
			if(pos >= 0 && pos < 6 && pos / 3 == CardData.CardDatas[id,1] && GlobalParam.PlayerCardPos[pos] == null){
				// The cost is spent and shown before the card is placed, and the hand card is
				// destroyed and the selection cleared afterwards.
				GlobalParam.PlayerNowCost -= CardData.CardDatas[id,6];
				battleUI.ShowCost("Player");
				PutCard("Player", pos, id);
				Destroy(chooseCard);
				ActiveCardRerese();
				//チュートリアルで隠れているネクストボタンも出す（最初のネクストを待つ間のみ）
				BattleController battle = GetComponent<BattleController>();
				if(battle.tutorealNextButtonHand.activeSelf){ battle.ShowNextButton(); }
				// After the cost drops, each remaining hand card re-checks whether it is still
				// affordable.
				foreach(GameObject card in hand){
					if(card != null){ card.GetComponent<CardView>().CheckCost(); }
				}
			}
		}
	}

	//選択の解除
	public void ActiveCardRerese(){
		chooseCard = null;
		window.SetActive(false);
	}

	/// <summary>
	/// Places a card face down at the side's slot; it opens when the battle first collects it.
	/// </summary>
	public GameObject PutCard(string side, int pos, int cardID){
		bool enemyCardFlg = side != "Player";
		// The card is made at the slot's position given by the UI controller and then receives its
		// card ID through InstanceReady.
		GameObject obj = Instantiate(activeCardObj,battleUI.GetTargetPos(side, pos),activeCardObj.transform.rotation) as GameObject;
		obj.SendMessage("InstanceReady", cardID);
		ActiveCardController card = obj.GetComponent<ActiveCardController>();
		card.nowPos = pos;
		card.enemyCardFlg = enemyCardFlg;
		card.ActiveOnFlg = true;
		if(enemyCardFlg){
			// The placed card is written to the side's GlobalParam array, which FreeSlot and Tap
			// read to find taken slots.
			GlobalParam.EnemyCardPos[pos] = obj;
		}else{
			GlobalParam.PlayerCardPos[pos] = obj;
		}
		return obj;
	}

	//列（0 前列、1 後列）の空いている場所、なければ-1
	public static int FreeSlot(GameObject[] field, int row){
		// Row 0 scans indices 0-2 and row 1 scans 3-5, giving the lowest free index.
		for(int i = row * 3; i < row * 3 + 3; i++){
			if(field[i] == null){ return i; }
		}
		return -1;
	}
}
