/*
 * Shows the start or end caption, then on timers either clears it and moves the game from standby
 * to the GAME step, or simply removes it at game end.
 */
using UnityEngine;

public class GameStartText : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<UILabel>().text = "开始";
		if(GlobalParam.nowStep == GlobalParam.STEP.GAMEEND){
			GetComponent<UILabel>().text = "结束";
		} 
		Invoke("StartText",0.55f);
	}
	

	void Update () {
	
	}

	/// <summary>
	/// Runs 0.55 s after Start and reads the step again, so any step other than standby or end
	/// leaves the label in place.
	/// </summary>
	public void StartText(){
		if(GlobalParam.nowStep == GlobalParam.STEP.GAMESTANDBY){
			Invoke("ShowText",1.25f);
		}else if (GlobalParam.nowStep == GlobalParam.STEP.GAMEEND){
			Invoke("DellEnd",1.5f);
		}


	}

	void ShowText(){
		GetComponent<UILabel>().text = "Start";
		GetComponent<TweenScale>().PlayReverse();
		Invoke("Dell",0.5f);
	}

	void Dell(){
		Destroy(this.gameObject);
		GlobalParam.nextStep = GlobalParam.STEP.GAME;
	}

	void DellEnd(){
		Destroy(this.gameObject);
	}

}
