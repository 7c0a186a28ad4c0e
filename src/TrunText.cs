using UnityEngine;

/// <summary>
/// Turn banner: counts the turn, shows it, and when it goes the battle controller's turn begins.
/// </summary>
public class TrunText : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GlobalParam.trunNum ++;
		GetComponent<UILabel>().text = "Turn " + GlobalParam.trunNum;
		Invoke("Dell",1.25f);
	}

	void Dell(){
		Destroy(this.gameObject);
		GameObject.FindWithTag("BattleController").GetComponent<BattleController>().DellTrunText();
	}
}
