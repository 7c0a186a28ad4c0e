/*
 * Runs one battle card. ActionCardData pairs a rating with a GameObject and sorts by that rating.
 * When Start runs, the card loads its stats from the CardData tables by cardID and picks a target
 * order from nowPos. It also flags a summon skill if it has one. AttackCheck either fires that
 * summon skill once or, when nowAttackTime has reached zero, hits the first active opposing card
 * or else the opposing master. HitDamage lowers life and, at zero, schedules the card's removal.
 * State is shared through GlobalParam's static card slots, lives, costs and step.
 */
using UnityEngine;

public class ActionCardData
{
	/// <summary>
	/// Sort key read only by CompareRATINGDesc.
	/// </summary>
	public int RATING;
	public GameObject obj;
	
	public ActionCardData(int Rating, GameObject obj)
	{
		this.RATING = Rating;
		this.obj = obj;
	}
	
	/// <summary>
	/// Comparison for List.Sort that puts higher RATING first and nulls after every non-null entry;
	/// with a=3 and b=7, 7.CompareTo(3) is positive, so a sorts after b.
	/// </summary>
	public static int CompareRATINGDesc(ActionCardData a, ActionCardData b)
	{
		if (a == null)
		{
			if (b == null){return 0;}
			else{return 1;}
		}
		if (b == null){return -1;}
		
		return b.RATING.CompareTo(a.RATING);
	}
}

public class ActiveCardController : MonoBehaviour {
	
	//カードの初期パラメータ
	public int MaxAT;//攻撃力
	public int MaxLife;//ライフ
	public int MaxAttackTime;//攻撃速度
	public int Cost;
	//カードID
	public int cardID;
	//スキルID
	public int skillID;
	//現在の値
	public int nowAT;//現在の攻撃力
	public int nowLife;//現在のライフ
	public int nowAttackTime;//現在の攻撃カウンター
	public bool enemyCardFlg;//エネミーカードならTRUE
	public int nowPos;//現在の場所
	public bool ActiveOnFlg;//実態化しているかどうかのフラグ
	public bool SamonSkillFlg;//召喚時スキルフラグ
	public bool CardOpenFlg;//カードがOPENしているかどうかのフラグ

	bool attackMoveFlg;

	//攻撃準備
	int oldTime;//攻撃準備に掛かる時間計測用
	/// <summary>
	/// Slot orders to probe for a target; positions that differ by 3 share an order, as GetData
	/// maps 0 and 3 to targetPos0.
	/// </summary>
	int[] targetPos0 = {0,3,1,4,2,5};
	int[] targetPos1 = {1,4,0,3,2,5};
	int[] targetPos2 = {2,5,1,4,0,3};
	/// <summary>
	/// GetData replaces this with a reference to one of the three arrays; only when nowPos is
	/// outside 0 to 5 does this all-zero array stay, and then every probe checks slot 0.
	/// </summary>
	int[] nowTargetPos = new int[6];
	float restartTime = 1.0f;
	/// <summary>
	/// Five slots handed out by CheckTextObj.
	/// </summary>
	GameObject[] InstanceTextObj = new GameObject[5];
	/// <summary>
	/// Captured in Start; both the shake and the attack lunge snap back to this position, so moving
	/// the card afterwards would be undone.
	/// </summary>
	Vector3 cardDefoltPos;

	//バトルコントローラーへの参照用
	BattleUIController battleUIControoler;

	//サウンドコントローラーへの参照用
	EndingSoundController soundController;

	//ターゲットの確認
	int targetNum;

	//SE用フラグ
	public int playerDamageAudio;//Playerへのダメージ時
	public int cardDeadAudio;//カードの死亡時


	//シェイク処理
	bool shake_is_active;	// 震動中かどうかのフラグ
	float shakeTime;		// 震動中のカウンター
	float angle;			// 角度（サインに使う）

	//攻撃時移動処理
	float effAddTime;
	float effTime = 0.15f;
	float movePos = 0.055f;

	//初期化処理
	void Start ()
	{
		//最初の位置の保存
		cardDefoltPos = gameObject.transform.position;

		//バトルコントローラーへの参照を取得
		battleUIControoler = GameObject.FindWithTag ("BattleController").GetComponent<BattleUIController>();

		//カードデータの取得
		GetData();

		//召喚時スキル確認
		SummonSkillCheck();

		//サウンドコントローラーへの参照を取得
		soundController = GameObject.FindWithTag("SoundController").GetComponent<EndingSoundController>();
	}

	void Update ()
	{
		//シェイク処理
		if(shake_is_active)
		{
			Shake_Card();
		}

		//攻撃移動処理
		if(attackMoveFlg)
		{
			AttackMove();
		}
	}

	/// <summary>
	/// Runs from Start, so nowPos must already be set then or the target order is not chosen
	/// correctly.
	/// </summary>
	void GetData()
	{
		//カードIDの取得
		cardID = gameObject.GetComponent<CardView>().cardID;

		//カード名
		if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
		{
			name = CardData.CardNameJp[cardID];
		}else{
			name = CardData.CardNameEn[cardID];
		}
		
		//初期攻撃力
		MaxAT = CardData.CardDatas[cardID, 2];
		// Every current stat starts equal to its maximum from the table row.
		nowAT = MaxAT;
		//初期ライフ
		MaxLife = CardData.CardDatas[cardID, 3];
		nowLife = MaxLife;
		//初期攻撃時間
		MaxAttackTime = CardData.CardDatas[cardID, 4];
		nowAttackTime = MaxAttackTime ;

		//初期コスト
		Cost = CardData.CardDatas[cardID, 6];
		//カードスキルIDを取得
		skillID = CardData.CardDatas[cardID, 5];

		//攻撃対象を決定
		switch(nowPos)
		{
		case 0:
			nowTargetPos = targetPos0;
			break;
		case 1:
			nowTargetPos = targetPos1;
			break;
		case 2:
			nowTargetPos = targetPos2;
			break;
		case 3:
			nowTargetPos = targetPos0;
			break;
		case 4:
			nowTargetPos = targetPos1;
			break;
		case 5:
			nowTargetPos = targetPos2;
			break;
		}

		// Column 6 is read as Cost here and again by SummonerDamage as damage to the card's own
		// master on death.
		oldTime = Cost;
	}

	//攻撃チェック
	void AttackCheck()
	{
		//表面の場合
		if(ActiveOnFlg)
		{
			// Set when a card target is found; if it stays false, the master is hit instead.
			bool attackFlg = false;

			//召喚時スキルの場合
			if(SamonSkillFlg)
			{
				//スキルの実行
				if(DoSkill())
				{
					//スキル実行時の名称テキストの表示命令
					GameObject.FindWithTag ("BattleController").GetComponent<BattleUIController>().ShowSkillText(gameObject, skillID);
					//カード一斉アタックのインターバルを止める
					GameObject.FindWithTag ("BattleController").GetComponent<BattleController>().actionAddTime = 0;
				}
				// Cleared whether or not DoSkill fired, so a summon skill is tried once, and
				// normal attacks begin only on a later call.
				SamonSkillFlg = false;

			//攻撃時間になったら攻撃
			}else if(nowAttackTime <= 0){

				//攻撃完了処理
				AttackRestart();

				//カード一斉アタックのインターバルを止める
				GameObject.FindWithTag ("BattleController").GetComponent<BattleController>().actionAddTime = 0;

				//攻撃力が0の場合は攻撃を行わない※ナターシャ対応
				if(nowAT != 0 || 
				   (CardData.SkillDatas[skillID, (int)CardData.SKILL.TYPE] == (int)CardData.SKILLTYPE.ATTACK && 
				 	CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] != (int)CardData.CHECKTARGUET.NONE)){

					//ターゲットチェック
					for(int i = 0; i < nowTargetPos.Length; i ++)
					{
						//相手の場へ攻撃
						if(enemyCardFlg)
						{
							//カード拠点座標、場にカードが存在する、実体化カードの場合
							if(GlobalParam.PlayerCardPos[nowTargetPos[i]] != null && GlobalParam.PlayerCardPos[nowTargetPos[i]].GetComponent<ActiveCardController>().ActiveOnFlg)
							{
								//Attack
								targetNum = nowTargetPos[i];
								// Takes the first slot in nowTargetPos order that holds a card
								// with ActiveOnFlg set; empty or inactive slots are passed over,
								// and targetNum keeps the slot for the hit effect.
								DoAttack(GlobalParam.PlayerCardPos[nowTargetPos[i]]);
								attackFlg = true;
								break;
							}

						//エネミーの場へ攻撃
						}else{
							//カード拠点座標、場にカードが存在する、実体化カードの場合
							if(GlobalParam.EnemyCardPos[nowTargetPos[i]] != null && GlobalParam.EnemyCardPos[nowTargetPos[i]].GetComponent<ActiveCardController>().ActiveOnFlg)
							{
								//Attack
								targetNum = nowTargetPos[i];
								DoAttack(GlobalParam.EnemyCardPos[nowTargetPos[i]]);
								attackFlg = true;
								break;
							}
						}
					}

					//ターゲットが存在しない場合直接攻撃
					if(!attackFlg)
					{
						//MasterへのAttack
						if(enemyCardFlg)
						{
							// No active card found, so nowAT goes straight to the opposing master:
							// enemy cards hurt the player, player cards hurt the enemy.
							PlayerBodyAttack(nowAT, true);
						}else{
							EnemyBodyAttack(nowAT, true);
						}
					}

					// The lunge plays whether a card or the master took the hit.
					attackMoveFlg = true;

				//攻撃力が0の場合は攻撃スキルの発動確認だけ行う ※しずか、プリシラ対応
				}else if(CardData.SkillDatas[skillID, (int)CardData.SKILL.TYPE] == (int)CardData.SKILLTYPE.ATTACK && 
				         CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] == (int)CardData.CHECKTARGUET.NONE){
					//攻撃スキルの確認
					AttackSkillCheck();
					// A zero-attack card with an attack skill whose PARAM3 is NONE only tries its
					// skill, yet still lunges.
					attackMoveFlg = true;
				}
			}
		}
	}

	/// <summary>
	/// If AttackSkillCheck fires a skill, no HitDamage is sent and no sound plays here; otherwise a
	/// roll decides between a multiplied hit and a plain one.
	/// </summary>
	void DoAttack(GameObject obj)
	{
		//SE
		int audioNo = CardData.CardDatas[cardID, (int)CardData.ICON.ATTACK];

		//攻撃スキル確認
		if(!AttackSkillCheck())
		{
			// 0 to 999 compared against PARAM4 times 10, so PARAM4 reads as a percent: 30 gives
			// rand < 300, a 30% chance.
			int rand = Random.Range(0, 1000);

			//攻撃スキル「クロズの0を1に」かつ確率成功の場合
			if(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] == (int)CardData.SKILLEVENT.RADOM_ATTACK1 && rand < (CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM4] * 10))
			{
				// Example: nowAT 2 and PARAM6 3 send 6 damage.
				int damage = nowAT * CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM6];
				//Attack
				obj.SendMessage ("HitDamage", damage);

				//プレイヤーの場への攻撃
				if(enemyCardFlg){
					// The skill hit shows the PARAM5 effect, while a plain hit uses the card's
					// attack icon id.
					battleUIControoler.GetComponent<BattleUIController>().ShowEffect("Player", targetNum, CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM5]);
				//エネミーの場へ攻撃
				}else{
					battleUIControoler.GetComponent<BattleUIController>().ShowEffect("Enemy", targetNum, CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM5]);
				}

				//スキル発動テキスト表示
				battleUIControoler.SkillTextView(skillID, nowPos, enemyCardFlg);
				battleUIControoler.GetComponent<BattleUIController>().ShowSkillText(obj, skillID);
			}else{
				//Attack
				obj.SendMessage ("HitDamage", nowAT);
				
				//プレイヤーの場への攻撃
				if(enemyCardFlg){
					// The attack icon column serves as both the effect id and the sound id.
					battleUIControoler.GetComponent<BattleUIController>().ShowEffect("Player", targetNum, audioNo);
				//エネミーの場へ攻撃
				}else{
					battleUIControoler.GetComponent<BattleUIController>().ShowEffect("Enemy", targetNum, audioNo);
				}
			}

			//SE
			soundController.SoundPlay(audioNo);
		}
	}

	//Player Body Hit Damage
	void PlayerBodyAttack(int num, bool directFlg)
	{
		//ダメージ処理
		GlobalParam.PlayerNowLife -= num;

		//プレイヤーマスターのライフが0になった場合ゲームオーバー
		if(GlobalParam.PlayerNowLife <= 0)
		{
			// Life is clamped so the display never goes negative.
			GlobalParam.PlayerNowLife = 0;

			// Requests GAMEOVER only if the step is not already GAMEOVER.
			if(GlobalParam.nowStep != GlobalParam.STEP.GAMEOVER)
			{
				GlobalParam.nextStep = GlobalParam.STEP.GAMEOVER;
			}
		}

		// Index 6 below is one past the six card slots and targets the master's area.
		int audioNo = CardData.CardDatas[cardID, (int)CardData.ICON.ATTACK];

		//カードからの直接攻撃の場合
		if(directFlg)
		{
			//プレイヤーマスターの場へのエフェクト発動
			battleUIControoler.GetComponent<BattleUIController>().ShowEffect("Player", 6, audioNo);
		}

		//シェイク処理
		battleUIControoler.GetComponent<BattleUIController>().ShakeMasterInfo("Player");
		//マスターのライフ減算の数値表示
		battleUIControoler.GetComponent<BattleUIController>().ShowPlayerLifeText("Player", num * -1);

		//Playerダメージ時のSE
		soundController.SoundPlay(playerDamageAudio);
	}

	//Enemy Body Hit Damage
	void EnemyBodyAttack(int num, bool directFlg)
	{
		//ダメージ処理
		GlobalParam.EnemyNowLife -= num;
		
		//エネミーマスターのライフが0になった場合ゲームオーバー
		if(GlobalParam.EnemyNowLife <= 0)
		{
			// The same clamp and GAMEOVER request as the player side.
			GlobalParam.EnemyNowLife = 0;

			if(GlobalParam.nowStep != GlobalParam.STEP.GAMEOVER)
			{
				GlobalParam.nextStep = GlobalParam.STEP.GAMEOVER;
			}
		}

		// With directFlg false, as SummonerDamage passes it, the impact effect is skipped, but the
		// shake, life text and sound still play.
		int audioNo = CardData.CardDatas[cardID, (int)CardData.ICON.ATTACK];
		
		//カードからの直接攻撃の場合
		if(directFlg)
		{
			//エネミーマスターの場へのエフェクト発動
			battleUIControoler.GetComponent<BattleUIController>().ShowEffect("Enemy", 6, audioNo);
		}
		
		//シェイク処理
		battleUIControoler.GetComponent<BattleUIController>().ShakeMasterInfo("Enemy");
		//マスターのライフ減算の数値表示
		battleUIControoler.GetComponent<BattleUIController>().ShowPlayerLifeText("Enemy", num * -1);

		//Playerダメージ時のSE
		soundController.SoundPlay(playerDamageAudio);
	}

	//Hit Damage（TARGET CARD）
	public void HitDamage (int _damage)
	{
		// Guard roll that uses the same PARAM4-as-percent scheme as DoAttack.
		int randNum = Random.Range(0, 1000);
		//バトルテキスト表示の遅延用。遅延させないと汎用スキルのテキスト表示に潰されるためです。・
		string playerText = string.Empty;
		
		//エネミーのカードかどうか確認
		if(enemyCardFlg)
		{
			playerText = "Enemy"; 
		}else{ 
			playerText = "Player"; 
		}

		//防御スキルの確認と発動
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] == (int)CardData.SKILLEVENT.DAMAGE_GUARD && randNum < (CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM4] * 10))
		{
			//ダメージカット処理
			battleUIControoler.GetComponent<BattleUIController>().ShowEffect(playerText, nowPos, CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM5]);
			// Cuts damage by PARAM6 percent and truncates: 10 damage with PARAM6 30 gives 7, and 5
			// gives 3.5, which becomes 3.
			float damagecut = _damage * (100f - CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM6]) * 0.01f;
			_damage = (int)damagecut;

			battleUIControoler.SkillTextView(skillID, nowPos, enemyCardFlg);
			battleUIControoler.GetComponent<BattleUIController>().ShowSkillText(gameObject, skillID);
		}

		// A guard of 100 or more leaves 0 or less, which skips life loss, shake and text entirely.
		if(_damage > 0)
		{
			//ダメージ処理
			nowLife -= _damage;
			//ライフが0以下になった場合は0に補正
			if(nowLife < 0){ nowLife = 0;}
			//カードライフ表示命令
			SendMessage("ViewLife", nowLife);
			//シェイク開始
			shake_is_active = true;

			//カードのライフが0になった場合、カード削除の準備
			if(nowLife <= 0)
			{
				//カードの実体化機能OFF
				ActiveOnFlg = false;

				//カード死亡時のエフェクト
				battleUIControoler.GetComponent<BattleUIController>().DeadEffect(playerText, nowPos);

				//SE
				soundController.SoundPlay(cardDeadAudio);

				//死亡時の消費コスト加算処理
				MasterCostAdd();

				//召喚主へのダメージ
				Invoke("SummonerDamage", 0.5f);
				// Once ActiveOnFlg is cleared, other cards' target scans skip this one at once;
				// master damage follows at 0.5 s and CardDestroy at 0.9 s, and the object is gone
				// about 0.35 s after that.
				Invoke("CardDestroy", 0.9f);

				//チュートリアル時のみの処理
				if(GlobalParam.TyutorealFlg)
				{
					//カウント処理開始
					battleUIControoler.gameObject.GetComponent<BattleController>().CheckDeadCard();
				}
			}

			//ライフ減算の数値表示
			battleUIControoler.ShowLifeText(gameObject, _damage * -1);
		}
	}

	//Show Hit Damage
	public void ShowDamageText(int num)
	{
		//ライフ減算の数値表示
		battleUIControoler.ShowLifeText(gameObject, num * -1);
	}


	//カードが死亡した時のマスターの消費コスト回復処理
	void MasterCostAdd()
	{
		//エネミーカードの場合呼び出し方を変える
		if(enemyCardFlg)
		{
			//コスト加算処理
			GlobalParam.EnemyNowCost += CardData.CardDatas[cardID, 0] + 1;

			//現在のコストが最大コストを越えた場合は最大コストに補正
			if(GlobalParam.EnemyNowCost > GlobalParam.EnemyMaxCost)
			{
				// The refund is column 0 plus 1, so a column value of 2 returns 3 cost, capped at
				// the maximum.
				GlobalParam.EnemyNowCost = GlobalParam.EnemyMaxCost;
			}
			
			//コスト表示
			battleUIControoler.ShowCost("Enemy");

		}else{
			//コスト加算処理
			GlobalParam.PlayerNowCost += CardData.CardDatas[cardID, 0] + 1;
			
			//現在のコストが最大コストを越えた場合は最大コストに補正
			if(GlobalParam.PlayerNowCost > GlobalParam.PlayerMaxCost)
			{
				// Same cap on the player side.
				GlobalParam.PlayerNowCost = GlobalParam.PlayerMaxCost;
			}
			
			//コスト表示
			battleUIControoler.ShowCost("Player");
		}
	}

	//カードの攻撃終了後、次の攻撃までのリスタート処理
	void AttackRestart()
	{
		// Adds to the counter rather than resetting it, so overshoot carries over: at -2 with a
		// maximum of 5, the counter becomes 3.
		nowAttackTime += MaxAttackTime;
	}


	//召喚主へのスキルを持たないカードの死亡時のデフォルトのダメージ処理
	void SummonerDamage()
	{
		//プレイヤーカードの場合
		if(!enemyCardFlg)
		{
			//召喚者へダメージ与える場合
			if(CardData.CardDatas[cardID, 6] > 0)
			{
				// A dying player card damages the player's own master by column 6 when that value
				// is above 0.
				PlayerBodyAttack(CardData.CardDatas[cardID, 6], false);
			}

		//エネミーカードの場合
		}else{
			//召喚者へダメージ与える場合
			if(CardData.CardDatas[cardID, 6] > 0)
			{
				// A dying enemy card likewise damages the enemy master.
				EnemyBodyAttack(CardData.CardDatas[cardID, 6], false);
			}
		}
	}

	//カードの削除処理
	void CardDestroy()
	{
		//死亡時スキルのチェック
		DeadSkillCheck();
		// Death skills run before the animation, while the object still exists; Destroy is delayed
		// 0.35 s to let the animation play.
		gameObject.GetComponent<Animation>().Play("DeadAnimation");
		Destroy(gameObject, 0.35f);
	}


	//ダメージ時のカードシェイク処理
	void Shake_Card()
	{
		// Each frame shifts x by cos(angle) times a power that falls from 0.025 by 0.1 per second,
		// e.g. 0.015 at 0.1 s. Offsets accumulate, so only the snap back to cardDefoltPos after
		// 0.2 s restores the position.
		if(shake_is_active)
		{
			//時間加算処理
			shakeTime += Time.deltaTime;
			//角度の加算
			angle ++;

			// サインを使って+-が交互になるようにしたのち与えられた角度で振動させる
			float shakeX = Mathf.Cos(angle);
			//振動量の算出
			float shakePower = 0.025f - (shakeTime / 10);
			//振動量が0未満だったら0.001に補正
			if(shakePower < 0){shakePower = 0.001f;}
			
			//振動処理
			gameObject.transform.position = new Vector3(gameObject.transform.position.x + (shakeX * shakePower * -1), gameObject.transform.position.y, gameObject.transform.position.z);
			
			//振動終了
			if(shakeTime > 0.2f)
			{
				//シェイク用のフラグをオフに
				shake_is_active = false;

				//角度を初期化
				angle = -1;
				//振動終了後の座標調整
				gameObject.transform.position = cardDefoltPos;
				//時間計測の初期化
				shakeTime = 0f;
			}
		}
	}

	//攻撃時の移動処理
	void AttackMove()
	{
		//移動処理の時間計算
		effAddTime += Time.deltaTime;
		// Each frame moves the card 15% of movePos, 0.00825 units, up for player cards and down
		// for enemy cards, so the travel depends on frame rate; after effTime (0.15 s) it snaps
		// back.
		float moveRange = movePos;

		//エネミーカードの場合は逆方向へ移動
		if(enemyCardFlg)
		{
			moveRange = -1 * movePos;
		}
		
		float nextpos = Mathf.Lerp (gameObject.transform.position.y, gameObject.transform.position.y + moveRange, 0.15f);
		
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, nextpos, gameObject.transform.position.z);
		
		if(effAddTime > effTime)
		{
			gameObject.transform.position = cardDefoltPos;

			effAddTime = 0;//攻撃エフェクト時間の初期化

			attackMoveFlg = false;
		}
	}

	//召喚時スキルを持っているか確認
	void SummonSkillCheck()
	{
		// Depends on skillID, so it must follow GetData, as Start orders them.
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.TYPE] == (int)CardData.SKILLTYPE.SUMMONER)
		{
			SamonSkillFlg = true;
		}
	}

	//アタック時スキルを持っているか確認
	bool AttackSkillCheck()
	{
		// The && short-circuits, so DoSkill runs only for ATTACK-type skills.
		bool flg = false;

		//攻撃スキル発動の場合
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.TYPE] == (int)CardData.SKILLTYPE.ATTACK && DoSkill())
		{
			flg = true;
		}

		return flg;
	}

	//死亡スキルを持っているか確認
	void DeadSkillCheck()
	{
		//死亡時スキルの場合
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.TYPE] == (int)CardData.SKILLTYPE.DEAD)
		{
			//スキルの実行
			DoSkill();

			//コスト増減系はスキルを個別に持つため個別対応
		}else if(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] == (int)CardData.SKILLEVENT.COST_DOWN ||
		         CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] == (int)CardData.SKILLEVENT.COST_UP){
			//スキルの実行
			DoDeadSkill();
		}
	}

	//スキルの実行（発動したかどうかを戻り値で返す）
	bool DoSkill()
	{
		// Picks the skill's side: a FRIEND skill targets the card's own side, anything else
		// targets the opposing side. A player card gives Player for FRIEND and Enemy otherwise; an
		// enemy card gives the reverse.
		string playerType = "Player";
		bool flg = false;

		//スキル発動対象のスキル者が自分又は敵かどうかを判定
		//自分の場合
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.TARGET] == (int)CardData.SKILLTEAM.FRIEND)
		{
			//エネミーカードの場合
			if(enemyCardFlg)
			{
				playerType = "Enemy";
			}

		//敵の場合
		}else{
			//プレイヤーカードの場合
			if(!enemyCardFlg)
			{
				playerType = "Enemy";
			}
		}

		//固定攻撃系スキルの場合
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.SUBTYPE] == (int)CardData.SKILLSUBTYPE.FIXED_ATTACK)
		{
			//攻撃対象カードの場（PlayerCardPos）内での番号
			int targetPos = 0;

			//攻撃対象を決定（※クロズ「全てのカードを1ダメージに」対応）
			for(int i = 0; i < nowTargetPos.Length; i ++)
			{
				//プレイヤーの場へ攻撃
				if(enemyCardFlg)
				{
					//カード拠点座標、場にカードが存在する、実体化カードの場合
					if(GlobalParam.PlayerCardPos[nowTargetPos[i]] != null)
					{
						// Only the first occupied slot is considered; if that card is inactive,
						// targetPos stays 0.
						if(GlobalParam.PlayerCardPos[nowTargetPos[i]].GetComponent<ActiveCardController>().ActiveOnFlg)
						{
							//Attack
							targetPos = nowTargetPos[i];
						}
						break;
					}

				//エネミーの場へ攻撃
				}else{
					//カード拠点座標、場にカードが存在する、実体化カードの場合
					if(GlobalParam.EnemyCardPos[nowTargetPos[i]] != null)
					{
						if(GlobalParam.EnemyCardPos[nowTargetPos[i]].GetComponent<ActiveCardController>().ActiveOnFlg)
						{
							//Attack
							targetPos = nowTargetPos[i];
						}
						break;
					}
				}
			}


			// The result is ignored, so a fixed-attack skill returns false and DoAttack still goes
			// on to a normal hit.
			SkillMaster.DoSkill(skillID, targetPos, playerType, enemyCardFlg);

		//固定攻撃系以外のスキル発動の場合
		}else{
			//スキル発動
			//成功の場合
			if(SkillMaster.DoSkill(skillID, nowPos, playerType, enemyCardFlg))
			{
				flg = true;
			}
		}

		//SE
		soundController.SoundPlay(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM5]);

		// The PARAM5 sound just above plays whether or not the skill fired.
		return flg;
	}

	//死亡時スキルの発動
	void DoDeadSkill()
	{
		// Same side resolution as DoSkill.
		string playerType = "Player";
		
		//スキル発動対象のスキル者が自分又は敵かどうかを判定
		//自分の場合
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.TARGET] == (int)CardData.SKILLTEAM.FRIEND)
		{
			//エネミーカードの場合
			if(enemyCardFlg)
			{
				playerType = "Enemy";
			}
			
			//敵の場合
		}else{
			//プレイヤーカードの場合
			if(!enemyCardFlg)
			{
				playerType = "Enemy";
			}
		}

		//コスト低下スキルの場合
		if(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] == (int)CardData.SKILLEVENT.COST_DOWN)
		{
			//ペストの処理
			SkillMaster.CostSpeedDown(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM4], playerType);

		//コスト上昇スキルの場合
		}else if(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3] == (int)CardData.SKILLEVENT.COST_UP){
			//ガレットの処理
			SkillMaster.CostSpeedUp(CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM4], playerType);
		}
	}

	//スキルテキストオブジェクトのチェック（上から空いている番号を返す）
	public int CheckTextObj(GameObject obj)
	{
		//要素数の繰り返し
		int rank = 0;
		// Claims the first free slot and returns its index. Destroyed GameObjects compare equal to
		// null, so slots free up once their text objects are destroyed. When all five are taken,
		// it also returns 0, the same as slot 0.
		for(int i =0;i<InstanceTextObj.Length;i++)
		{
			//配列の中にNULLが存在する場合は空いているので割り当てて要素数の順番を返す
			if(InstanceTextObj[i] == null)
			{
				InstanceTextObj[i] = obj;
				rank += i;
				break;
			}
		}

		return rank;
	}
}
