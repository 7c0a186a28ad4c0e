using UnityEngine;

/// <summary>
/// Tells which card used which skill, then hides itself.
/// </summary>
public class ShowSkillText : MonoBehaviour {
	public UILabel text;

	public void ShowSkillTextDo(int skillID, int inPos, bool enemyCardFlg){
		GameObject cardObj = enemyCardFlg ? GlobalParam.EnemyCardPos[inPos] : GlobalParam.PlayerCardPos[inPos];
		string cardName = cardObj != null ? cardObj.name : "";
		text.text = cardName + " : " + (CardData.SKILLEVENT)CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3];
		Invoke("Hide",1.5f);
	}

	void Hide(){
		gameObject.SetActive(false);
	}
}
