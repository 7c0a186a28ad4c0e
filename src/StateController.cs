/*
 * Drives the match's step machine through two globals. Another script writes nextStep; on the next
 * Update this class runs that step's one-time entry work, copies it into nowStep and resets
 * nextStep to NONE. Start sets the first step to standby, so the first frame resets all match
 * state. Only the standby and end steps have entry work.
 */
using UnityEngine;

public class StateController : MonoBehaviour {
	public GameObject gameTextObj;
	public GameObject UIPanel;
	public GameObject StartTextObj;

	public GameObject resultBoard;
	public EndingSoundController soundController;
	public int finishAudio;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		// Any system language other than Japanese falls back to English.
		if(Application.systemLanguage.ToString() == "Japanese"){
			GlobalParam.langage = (int)GlobalParam.Language.JAPAN;
		}else{
			GlobalParam.langage = (int)GlobalParam.Language.ENGLISH;
		}
		GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
	}
	
	// Update is called once per frame
	void Update () {
		// With no step pending, the per-step branches do nothing.
		if(GlobalParam.nextStep == GlobalParam.STEP.NONE){
			switch(GlobalParam.nowStep){
			case GlobalParam.STEP.TITLE:
				break;
			case GlobalParam.STEP.GAMESTANDBY:
				break;
			case GlobalParam.STEP.GAME:
				break;
			case GlobalParam.STEP.GAMEOVER:
				break;
			}
		}else{
			switch(GlobalParam.nextStep){
			case GlobalParam.STEP.TITLE:
				break;
			case GlobalParam.STEP.TURTREAL:
				break;
			case GlobalParam.STEP.GAMESTANDBY:
				GlobalParam.Score = 0;
				GlobalParam.difficulty = 0;
				GlobalParam.PlayerCardPos = new GameObject[6];
				GlobalParam.EnemyCardPos = new GameObject[6];
				GlobalParam.PlayerUseDeckCards = new int[]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
				GlobalParam.EnemyUseDeckCards = new int[]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
				GlobalParam.PlayerMaxCost = 0;
				// Both sides start with the mission's third MissionData column as current cost,
				// while the maximum cost and both life values start at zero.
				GlobalParam.PlayerNowCost = EnemyData.MissionData[GlobalParam.MissionID,2];
				GlobalParam.EnemyMaxCost = 0;
				GlobalParam.EnemyNowCost = EnemyData.MissionData[GlobalParam.MissionID,2];
				GlobalParam.PlayerMaxLife = 0;
				GlobalParam.PlayerNowLife = 0;
				GlobalParam.EnemyMaxLife = 0;
				GlobalParam.EnemyNowLife = 0;
				GlobalParam.gameTime = 0;
				GlobalParam.trunNum = 0;

				GameObject.FindWithTag("BattleController").GetComponent<BattleUIController>().ShowCost("Player");
				GameObject.FindWithTag("BattleController").GetComponent<BattleUIController>().ShowCost("Enemy");

				// Activating the start text begins its own timer chain, which later sets nextStep
				// to GAME.
				StartTextObj.SetActive(true);
				GetState.GetPlayerState();
				GetState.GetEnemyData();
				break;
			case GlobalParam.STEP.GAME:
				break;
			case GlobalParam.STEP.GAMEOVER:
				break;
			case GlobalParam.STEP.GAMEEND:
				soundController.SoundPlay(finishAudio);
				soundController.BGMPlayer(false);
				// At game end, play is locked, the end caption is placed under the UI panel, and
				// the result board appears 2.5 s later.
				GlobalParam.PlayableFlg = false;
				Vector3 createPos = new Vector3(0,0.15f,0);
				GameObject Obj = Instantiate(gameTextObj,createPos,gameTextObj.transform.rotation) as GameObject;
				Obj.transform.parent = UIPanel.transform;
				Obj.transform.localScale = new Vector3(1,1,1);
				Invoke("ShowResult",2.5f);
				break;
			}

			// The step is promoted after the entry work, so each step's entry code runs once per
			// request.
			GlobalParam.nowStep = GlobalParam.nextStep;
			GlobalParam.nextStep = GlobalParam.STEP.NONE;
		}
	}

	void ShowResult(){
		resultBoard.SetActive(true);
	}
}
