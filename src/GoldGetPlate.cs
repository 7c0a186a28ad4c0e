/*
 * About 1.5 s after appearing, plays its animation; during the tutorial it also runs the battle
 * controller's result-card check and sets the tutorial-shown flag.
 */
using UnityEngine;

public class GoldGetPlate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("HidePlate",1.5f);
	}
	
	void HidePlate(){
		GetComponent<Animation>().Play();
		if(GlobalParam.TyutorealFlg){
			GameObject.FindWithTag("BattleController").GetComponent<BattleController>().CheckResultCard();
			GlobalParam.ShowTyutorealFlg = true;
		}
	}
}
