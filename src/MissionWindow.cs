using UnityEngine;

/// <summary>
/// The missions unlocked so far. Starting one spends a stamina heart and loads the battle; the last
/// mission first plays the final talk.
/// </summary>
public class MissionWindow : MonoBehaviour {
	public GameObject[] missionButtons;	//ミッション毎のボタン
	public GameObject finalTalk;		//最終ミッション前の会話
	public GameObject statePlate;		//スタミナ表示
	public EndingSoundController soundController;

	private bool startFlg;

	void Start () {
		int carrentMisson = PlayerPrefs.GetInt("CarrentMisson");
		for(int i=0;i<missionButtons.Length;i++){
			missionButtons[i].SetActive(i <= carrentMisson);
		}
	}

	public void ChooseMission(int id){
		soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		GlobalParam.MissionID = id;
		if(id == EnemyData.MissionData.GetLength(0) - 1 && !PlayerPrefs.HasKey("FinalBattle")){
			finalTalk.SetActive(true);
		}else{
			StartMisson();
		}
	}

	//スタミナがなければ始めない
	public void StartMisson(){
		if(GlobalParam.PlayerStamina <= 0 || startFlg){ return; }
		startFlg = true;
		statePlate.SendMessage("DellHart");
		soundController.BGMController(false);
		//ハートが消えて、音楽がフェードアウトしてから
		Invoke("LoadBattle",1.5f);
	}

	void LoadBattle(){
		GlobalParam.PlayerStamina --;
		PlayerPrefs.SetInt("PlayerStamina",GlobalParam.PlayerStamina);
		PlayerPrefs.Save();
		Application.LoadLevel("Battle");
	}
}
