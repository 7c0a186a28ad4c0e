/*
 * Drives the battle screen's life bars, floating labels and effects. Each frame, Update compares a
 * trailing displayed life for each side with the live values in GlobalParam and steps the matching
 * bar toward it. When a displayed life drains to zero, it requests the GAMEEND step. The public
 * methods are called on demand to spawn effects and labels at anchor or panel positions, refresh
 * cost labels, shake a side's MasterInfo and show skill text. A side is chosen by comparing a
 * string with "Player", and any other string selects the enemy.
 */
using UnityEngine;

public class BattleUIController : MonoBehaviour {
    //---リアルタイム表示用
    public UISlider EnemyLife;
    public UISlider PlayerLife;
    /// <summary>
    /// Anchor objects indexed by num in GetTargetPos; an index outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public GameObject[] EnemyTarget;
    public GameObject[] PlayerTarget;
    /// <summary>
    /// Effect prefabs indexed by effectID in ShowEffect.
    /// </summary>
    public GameObject[] attackEffect;

    /// <summary>
    /// Set on the first qualifying frame so the bars start from the current life instead of
    /// animating up from zero; nothing in this class sets it back to false.
    /// </summary>
    private bool alredyFlg = false;

    public MasterInfo playerMasterInfo;
    public MasterInfo enemyMasterInfo;
    public GameObject SkillTextLabel;
    public GameObject LifeTextLabel;
    public GameObject PlayerLifeTextLabel;
    public UILabel playerLifeText;
    public UILabel EnemyLifeText;
    public UILabel PlayerCostText;
    public UILabel EnemyCostText;
    /// <summary>
    /// Two-colour gradients: element 0 is applied as a label's bottom colour and element 1 as its
    /// top.
    /// </summary>
    public Color[] HealColor;
    public Color[] UpColor;
    public Color[] DownColor;
    /// <summary>
    /// Indexed 0 to 3 by ShowSkillText, for summon, Block, Clitical and Stun labels.
    /// </summary>
    public Color[] skillColor;
    public GameObject PlayerPanel, EnemyPanel;
    public GameObject DeadEffectObj;
    public GameObject SkillText;
    /// <summary>
    /// Displayed life per side, which trails GlobalParam's current life by 0.1 per call to the bar
    /// methods.
    /// </summary>
    private float PlayerTmpScore, EnemyTmpScore;
	// Use this for initialization
	void Start () {        
    }
    /// <summary>
    /// 1フレーム毎の処理
    /// </summary>
	void Update () {

        // Bars animate outside GAMEEND and while no switch to GAMESTANDBY is pending; a side's bar
        // method runs only while its displayed value differs from the live life.
        if ((GlobalParam.nowStep != GlobalParam.STEP.GAMEEND)
            && (GlobalParam.nextStep != GlobalParam.STEP.GAMESTANDBY))
        {
            //---バーの開始位置を記録
            if (alredyFlg == false)
            {
                PlayerTmpScore = GlobalParam.PlayerNowLife;
                EnemyTmpScore = GlobalParam.EnemyNowLife;
                alredyFlg = true;
            }

            //---バーの実験処理（砂時計処理）
            if (PlayerTmpScore != GlobalParam.PlayerNowLife)
            {
                PlayerLifeBar();
            }

            if (EnemyTmpScore != GlobalParam.EnemyNowLife)
            {
                EnemyLifeBar();
            }
        }
        // During GAMESTANDBY the labels are written directly, with no bar animation.
        if(GlobalParam.nowStep == GlobalParam.STEP.GAMESTANDBY)
        {
            playerLifeText.text = GlobalParam.PlayerMaxLife.ToString();
            EnemyLifeText.text = GlobalParam.EnemyNowLife.ToString();
        }
	}
   /// <summary>
   /// Moves the displayed player life one 0.1 step toward the live value per call, so a drop from
   /// 10 to 7 takes about 30 frames. Upward moves wait until the gap exceeds 0.5, and a downward
   /// move can stop up to 0.1 below the target, after which neither branch changes the value.
   /// </summary>
   private void PlayerLifeBar()
    {
        //---ライフ表示連動
        if (PlayerTmpScore > GlobalParam.PlayerNowLife)
        {
            PlayerTmpScore -= 0.1f;
        }
        else if (PlayerTmpScore + 0.5f < GlobalParam.PlayerNowLife)
        {
            PlayerTmpScore += 0.1f;
        }
        // The slider takes displayed life over max life, e.g. 7.5 of 10 gives 0.75, while the
        // label shows the live value at once.
        PlayerLife.value = PlayerTmpScore / GlobalParam.PlayerMaxLife;
        playerLifeText.text = GlobalParam.PlayerNowLife.ToString();
        //---ライフ表示連動　終了

        //---ライフが0以下になったら戦闘不能演出開始
        if (PlayerTmpScore < 0.1f && GlobalParam.PlayerNowLife <= 0)
        {
            PlayerTmpScore = 0;
            PlayerLife.value = 0;
            GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
        }
    }
    /// <summary>
    /// Same stepping, slider ratio and end check as PlayerLifeBar, applied to the enemy values.
    /// </summary>
    private void EnemyLifeBar()
    {
        //---ライフ表示連動
        if (EnemyTmpScore > GlobalParam.EnemyNowLife)
        {
            EnemyTmpScore -= 0.1f;
        }
        else if (EnemyTmpScore + 0.5f < GlobalParam.EnemyNowLife)
        {
            EnemyTmpScore += 0.1f;
        }
        EnemyLife.value = EnemyTmpScore / GlobalParam.EnemyMaxLife;
        EnemyLifeText.text = GlobalParam.EnemyNowLife.ToString();
        //---ライフ表示連動　終了

        //---ライフが0以下になったら戦闘不能演出開始
        if (EnemyTmpScore < 0.1f && GlobalParam.EnemyNowLife <= 0)
        {
            EnemyTmpScore = 0;
            EnemyLife.value = 0;
            GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
        }
    }
    /// <summary>
    /// Returns the world position of the indexed anchor; "Player" selects PlayerTarget and every
    /// other string EnemyTarget.
    /// </summary>
    public Vector3 GetTargetPos(string str, int num)
    {
        Vector3 pos = Vector3.zero;
        if(str == "Player")
        {
            pos = PlayerTarget[num].transform.position;
        }else{
            pos = EnemyTarget[num].transform.position;
        }

        return pos;
    }
    public void ShowEffect(string str, int num, int effectID)
    {
        Vector3 pos = GetTargetPos(str, num);

        // Spawned unparented at the anchor with the prefab's own rotation.
        Instantiate(attackEffect[effectID], pos, attackEffect[effectID].transform.rotation);
    }
    public void DeadEffect(string str, int num)
    {
        Vector3 pos = GetTargetPos(str, num);

        Instantiate(DeadEffectObj, pos, DeadEffectObj.transform.rotation);
    }
    /// <summary>
    /// Spawns a floating label under parent. Zero or negative points play the damage animation and
    /// show the number as is, e.g. -5 shows "-5" and 0 shows "0"; positive points play the heal
    /// animation with the HealColor gradient and a leading "+", e.g. 7 shows "+7".
    /// </summary>
    public void ShowLifeText(GameObject parent, int point)
    {
        GameObject labelClone = (GameObject)Instantiate(LifeTextLabel, parent.transform.position, LifeTextLabel.transform.rotation);
        labelClone.transform.parent = parent.transform;
        // Scale is reset to one after reparenting, since assigning transform.parent keeps the
        // world scale.
        labelClone.transform.localScale = new Vector3(1, 1, 1);

        if (point <=0)
        {
            labelClone.GetComponent<Animation>().Play("AddDamageAnimation");
            labelClone.GetComponent<UILabel>().text = point.ToString();
        }
        else
        {
            labelClone.GetComponent<Animation>().Play("LifeAddAnimation");
            labelClone.GetComponent<UILabel>().gradientBottom = HealColor[0];
            labelClone.GetComponent<UILabel>().gradientTop = HealColor[1];
            labelClone.GetComponent<UILabel>().text ="+"+ point.ToString();
        }
    }
    /// <summary>
    /// Puts a copy of PlayerLifeTextLabel at the centre of the chosen side's panel; negative points
    /// keep the prefab colours, zero or more get the HealColor gradient, and the number carries no
    /// added "+".
    /// </summary>
    public void ShowPlayerLifeText(string side,int point)
    {
        GameObject labelClone = null;
        if (side == "Player")
        {
            labelClone = (GameObject)Instantiate(PlayerLifeTextLabel);
            labelClone.transform.parent = PlayerPanel.transform;
            labelClone.transform.position = PlayerPanel.gameObject.transform.position;
        }
        else
        {
            labelClone = (GameObject)Instantiate(PlayerLifeTextLabel);
            labelClone.transform.parent = EnemyPanel.transform;
            labelClone.transform.position = EnemyPanel.gameObject.transform.position;
        }
        labelClone.transform.localScale = new Vector3(1, 1, 1);

        if (point < 0)
        {
            labelClone.GetComponent<UILabel>().text = point.ToString();
        }
        else
        {
            labelClone.GetComponent<UILabel>().gradientBottom = HealColor[0];
            labelClone.GetComponent<UILabel>().gradientTop = HealColor[1];
            labelClone.GetComponent<UILabel>().text = point.ToString();
        }
    }

    /// <summary>
    /// Floating attack-change label: negative points play DellATAnimation and show the number as
    /// is, others play AddATAnimation with a leading "+", e.g. 0 shows "+0".
    /// </summary>
    public void ShowATText(GameObject parent, int point)
    {
        GameObject labelClone = (GameObject)Instantiate(LifeTextLabel, parent.transform.position, LifeTextLabel.transform.rotation);
        labelClone.transform.parent = parent.transform;
        labelClone.transform.localScale = new Vector3(1, 1, 1);

        if (point < 0)
        {
            labelClone.GetComponent<Animation>().Play("DellATAnimation");
            labelClone.GetComponent<UILabel>().text = point.ToString();
            labelClone.GetComponent<UILabel>().gradientBottom = UpColor[0];
            labelClone.GetComponent<UILabel>().gradientTop = UpColor[1];
        }
        else
        {
            labelClone.GetComponent<Animation>().Play("AddATAnimation");
            labelClone.GetComponent<UILabel>().gradientBottom = DownColor[0];
            labelClone.GetComponent<UILabel>().gradientTop = DownColor[1];
            labelClone.GetComponent<UILabel>().text = "+" + point.ToString();
        }

    }
    public void ShakeMasterInfo(string side)
    {
        if(side == "Player")
        {
            playerMasterInfo.ShakeStart();
        }else{
            enemyMasterInfo.ShakeStart();
        }
    }
    /// <summary>
    /// Copies the side's current cost from GlobalParam into its label and replays the label's
    /// default animation clip.
    /// </summary>
    public void ShowCost(string side)
    {
        if (side == "Player")
        {
            PlayerCostText.text = GlobalParam.PlayerNowCost.ToString();
            PlayerCostText.gameObject.GetComponent<Animation>().Play();
        }
        else
        {
            EnemyCostText.text = GlobalParam.EnemyNowCost.ToString();
            EnemyCostText.gameObject.GetComponent<Animation>().Play();
        }
    }
    /// <summary>
    /// Spawns a skill label on the card; the float returned by the card's
    /// ActiveCardController.CheckTextObj raises it 0.07 per unit above a base of 0.02, so a return
    /// of 2 gives a y offset of 0.16.
    /// </summary>
    public void ShowSkillText(GameObject cardObj, int skillID)
    {
        GameObject labelClone = (GameObject)Instantiate(SkillTextLabel);

        float tmpPower = cardObj.GetComponent<ActiveCardController>().CheckTextObj(labelClone);
        Vector3 pos = new Vector3(cardObj.transform.position.x, cardObj.transform.position.y + 0.02f + 0.07f*tmpPower,
            cardObj.transform.position.z);
        labelClone.transform.parent = cardObj.transform;
        labelClone.transform.position = pos;
        labelClone.transform.localScale = new Vector3(1, 1, 1);

        string SkillName = "NoText";

        // A summon skill has its own label; otherwise the skill's event picks the label. Events
        // other than DAMAGE_GUARD, RADOM_ATTACK1 and STUN keep "NoText" and the prefab's colour.
        if (CardData.SkillDatas[skillID, (int)CardData.SKILL.TYPE] == (int)CardData.SKILLTYPE.SUMMONER)
        {
            SkillName = "Summon\nSkill";
            labelClone.GetComponent<UILabel>().color = skillColor[0];
        }
        else
        {
            // Column PARAM3 of the skill row holds the event id matched below.
            int skillEffect = CardData.SkillDatas[skillID, (int)CardData.SKILL.PARAM3];
            switch (skillEffect)
            {
                case (int)CardData.SKILLEVENT.DAMAGE_GUARD:
                    SkillName = "Block";
                    labelClone.GetComponent<UILabel>().color = skillColor[1];
                    break;
                case (int)CardData.SKILLEVENT.RADOM_ATTACK1:
                    SkillName = "Clitical";
                    labelClone.GetComponent<UILabel>().color = skillColor[2];
                    break;
                case (int)CardData.SKILLEVENT.STUN:
                    SkillName = "Stun";
                    labelClone.GetComponent<UILabel>().color = skillColor[3];
                    break;
            }
        }
        labelClone.GetComponent<UILabel>().text = SkillName;
    }
    /// <summary>
    /// Activates the shared SkillText object before handing the skill id, position and side flag to
    /// its ShowSkillText component.
    /// </summary>
    public void SkillTextView(int skillID, int inPos, bool enemyCardFlg)
    {
        SkillText.SetActive(true);
        SkillText.GetComponent<ShowSkillText>().ShowSkillTextDo(skillID, inPos, enemyCardFlg);
    }
}
