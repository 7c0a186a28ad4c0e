/*
 * Carries out a card skill from its row in CardData.SkillDatas. DoSkill reads the skill's type,
 * event and amount, and an attack-type skill must first pass a percent roll. A master heal then
 * raises that side's master life, while any other event goes card by card through DoEvent to the
 * side's active cards. The cost-speed methods change BattleController's recovery speed for one
 * side; every public method needs an active object tagged BattleController.
 */
using UnityEngine;

/// <summary>
/// Applies the skill events that ActiveCardController does not handle itself. side is the side the
/// skill lands on; pos is the target slot for FIXED_ATTACK skills, otherwise the acting card's slot.
/// </summary>
public static class SkillMaster {

	//スキルの実行（発動したかどうかを返す）
	public static bool DoSkill(int skillID, int pos, string side, bool enemyCardFlg){
		GameObject battleObj = GameObject.FindWithTag("BattleController");
		BattleUIController battleUI = battleObj.GetComponent<BattleUIController>();
		int type = CardData.SkillDatas[skillID, (int)CardData.SKILL.TYPE];
		int skillEvent = CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3];
		int amount = CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM6];

		//攻撃時スキルは確率で発動
		if(type == (int)CardData.SKILLTYPE.ATTACK && Random.Range(0, 100) >= CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM4]){
			// Random.Range with ints gives 0 to 99, so PARAM4 is a percent chance: at 30 only
			// rolls 0 to 29 go on, 0 never fires and 100 always does.
			return false;
		}

		bool flg = false;
		//マスターのライフ回復
		if(skillEvent == (int)CardData.SKILLEVENT.MASTER_HEAL){
			if(side == "Player"){
				// Capped at the maximum: life 18 of 20 healed by 5 ends at 20.
				GlobalParam.PlayerNowLife = Mathf.Min(GlobalParam.PlayerNowLife + amount, GlobalParam.PlayerMaxLife);
			}else{
				GlobalParam.EnemyNowLife = Mathf.Min(GlobalParam.EnemyNowLife + amount, GlobalParam.EnemyMaxLife);
			}
			battleUI.ShowPlayerLifeText(side, amount);
			flg = true;
		}else{
			// The field follows side, not the acting card's enemyCardFlg.
			GameObject[] field = side == "Player" ? GlobalParam.PlayerCardPos : GlobalParam.EnemyCardPos;
			for(int i = 0; i < field.Length; i ++){
				//FIXED_ATTACKは対象のカードのみ
				if(CardData.SkillDatas[skillID, (int)CardData.SKILL.SUBTYPE] == (int)CardData.SKILLSUBTYPE.FIXED_ATTACK && i != pos){ continue; }
				// Empty slots and cards whose ActiveOnFlg is false are passed over, so a skill
				// that finds no such target returns false.
				if(field[i] == null || !field[i].GetComponent<ActiveCardController>().ActiveOnFlg){ continue; }
				if(DoEvent(skillEvent, amount, field[i].GetComponent<ActiveCardController>(), battleUI)){
					battleUI.ShowEffect(side, i, CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM5]);
					flg = true;
				}
			}
		}

		//攻撃時スキルの発動テキスト（召喚時スキルはActiveCardControllerが表示する）
		if(flg && type == (int)CardData.SKILLTYPE.ATTACK){
			GameObject cardObj = enemyCardFlg ? GlobalParam.EnemyCardPos[pos] : GlobalParam.PlayerCardPos[pos];
			battleUI.SkillTextView(skillID, pos, enemyCardFlg);
			if(cardObj != null){ battleUI.ShowSkillText(cardObj, skillID); }
		}
		return flg;
	}

	//カード1枚への効果
	static bool DoEvent(int skillEvent, int amount, ActiveCardController card, BattleUIController battleUI){
		// Returns true only when the card changed: AT_DOWN is capped at current AT (AT 3, amount 5
		// takes 3; AT 0 gives false), and HEAL at missing life (8 of 10, amount 5 heals 2; full
		// gives false).
		switch(skillEvent){
		case (int)CardData.SKILLEVENT.AT_UP:
			card.nowAT += amount;
			card.SendMessage("ViewAT", card.nowAT);
			battleUI.ShowATText(card.gameObject, amount);
			return true;
		case (int)CardData.SKILLEVENT.AT_DOWN:
			int down = Mathf.Min(amount, card.nowAT);
			if(down == 0){ return false; }
			card.nowAT -= down;
			card.SendMessage("ViewAT", card.nowAT);
			battleUI.ShowATText(card.gameObject, -down);
			return true;
		case (int)CardData.SKILLEVENT.HEAL:
			int heal = Mathf.Min(amount, card.MaxLife - card.nowLife);
			if(heal <= 0){ return false; }
			card.nowLife += heal;
			card.SendMessage("ViewLife", card.nowLife);
			card.ShowDamageText(-heal);
			return true;
		case (int)CardData.SKILLEVENT.DAMAGE:
			card.HitDamage(amount);
			return true;
		case (int)CardData.SKILLEVENT.STUN:
			card.nowAttackTime += amount;
			card.SendMessage("ViewTime", card.nowAttackTime);
			return true;
		}
		// Any other event, MASTER_HEAL included, changes no card.
		return false;
	}

	//コスト回復量ダウン
	public static void CostSpeedDown(int num, string side){
		BattleController battle = GameObject.FindWithTag("BattleController").GetComponent<BattleController>();
		if(side == "Player"){
			// Floored at 0: speed 2 lowered by 3 gives 0; CostSpeedUp has no upper limit.
			battle.PlayerTimeSpeed = Mathf.Max(battle.PlayerTimeSpeed - num, 0);
		}else{
			battle.EnemyTimeSpeed = Mathf.Max(battle.EnemyTimeSpeed - num, 0);
		}
	}

	//コスト回復量アップ
	public static void CostSpeedUp(int num, string side){
		BattleController battle = GameObject.FindWithTag("BattleController").GetComponent<BattleController>();
		if(side == "Player"){
			battle.PlayerTimeSpeed += num;
		}else{
			battle.EnemyTimeSpeed += num;
		}
	}
}
