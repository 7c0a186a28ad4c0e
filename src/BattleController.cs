/*
 * Runs the battle's turn loop as a step machine driven from Update while the global game step is
 * GAME. A turn start shows a banner, pressing next gathers the cards that are ready to act, sorts
 * them by rating and lets them act one at a time, and the turn end raises both sides' cost and
 * schedules the next turn start. Step changes happen in two phases: a method sets nextStep, and
 * the next Update runs that step's one-time entry work, copies it to nowStep and clears nextStep,
 * so the per-frame work for nowStep runs on later frames. A tutorial path, counted by
 * tyutorealNum, pauses this loop at set points through CalTyutoreal and TyutorealButton, sharing
 * TrunEndFlg and the global playable and show-tutorial flags with the normal path.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleController : MonoBehaviour
{
    public UILabel PlayerCostText;            //プレイヤーコスト表示テキスト
    public UILabel EnemyCostText;            //エネミーコスト表示テキスト
    public GameObject NextButton;            //ネクストボタン

    public EnemyController enemyController;   //エネミーコントローラー参照

    public GameObject gameTextObj;            //ゲームテキストのプレハブ参照
    public GameObject uiPlanel;                //UIパネル参照
    public GameObject window;                //ウインドウ参照

    //チュートリアル
    public GameObject tyutorealPanel;        //チュートリアルパネル
    public TurtorealController tyutorealController;
    /// <summary>
    /// Both step fields start at the enum's zero value, TRUNSTART, not NONE, so the first GAME
    /// frame takes the transition branch and shows the first turn banner.
    /// </summary>
    private STEP nowStep;  //ステップ管理変数
    private STEP nextStep;  //ステップ管理変数
    /// <summary>
    /// True while DataList still has cards to act; set by CheckActionCard only when the list is
    /// non-empty, cleared after the last card and by CostTask.
    /// </summary>
    private bool actionEndFlg;                //アクションフラグ
    public float actionAddTime;              //アクション時間増加値
    /// <summary>
    /// Index in DataList of the next card to act; it goes back to 0 when the pass ends.
    /// </summary>
    private int actionCount;                //アクションカウント
    /// <summary>
    /// Set by NextTrun so that the list is built exactly once per action phase, after the initial
    /// wait.
    /// </summary>
    private bool CheckActionCardFlg;        //アクションカード取得フラグ
    /// <summary>
    /// Keeps TRUNEND from scheduling TrunStart on every frame; the tutorial also sets it to hold
    /// the turn end until TyutorealButton clears it.
    /// </summary>
    private bool TrunEndFlg;                //ターン終了フラグ
    /// <summary>
    /// Seconds waited at the start of the action phase before cards are gathered; reset by the
    /// turn-end cost update.
    /// </summary>
    private float TrunWaitAddTime;            //ターン切り替え時間増加値
    /// <summary>
    /// Cards ready to act this turn, sorted highest rating first.
    /// </summary>
    private List<ActionCardData> DataList = new List<ActionCardData>();    //アクションカードリスト
    //定数_回_調整用（参考用）
    private float actionTime = 0.95f;            //アクション間時間
    private float TrunWaitTime = 0.8f;            //ターン切り替え時間

    //時間待ち調整用変数
    public int PlayerTimeSpeed = 5;            //プレイヤーコストアップ値
    /// <summary>
    /// Each side's cost rises by its value at every turn end, capped at that side's maximum.
    /// </summary>
    public int EnemyTimeSpeed = 5;            //エネミーコストアップ値

    //チュートリアル関連変数
    private int tyutorealNum;
    public EndingSoundController soundController;
    public GameObject tutorealNextButtonHand;
    /// <summary>
    /// True while a tutorial texture is shown; NextTrun does nothing while it is set.
    /// </summary>
    private bool tyutorealTextureFlg;

    //インスタンス化
    void Start()
    {
        //プレイボード及びカード使用制限
        GlobalParam.PlayableFlg = false;
        //チュートリアルを始めるか
        if (GlobalParam.TyutorealFlg == true)
        {
            tyutorealPanel.SetActive(true);
        }
        else
        {
            GlobalParam.TyutorealFlg = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //ゲーム
        if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
        {
            //現在のステップ処理
            if (nextStep == STEP.NONE)
            {
                // Per-frame work of the current step, reached only when no transition is pending.
                switch (nowStep)
                {
                    case STEP.TRUNSTART:
                        // Clearing this here lets the next turn end schedule TrunStart again.
                        TrunEndFlg = false;
                        break;
                    //敵、味方配置カード陣地アクションアクション
                    case STEP.TRUNACTION:
                        // While a tutorial panel is up the action phase is frozen, including the
                        // wait timer.
                        if (GlobalParam.ShowTyutorealFlg == false)
                        {
                            //少し待つ
                            if (TrunWaitAddTime < TrunWaitTime) { TrunWaitAddTime += Time.deltaTime; }
                            else if (CheckActionCardFlg == true)
                            {
                                //アクションカード取得
                                CheckActionCard(); CheckActionCardFlg = false;
                            }
                            else if (actionEndFlg == true)
                            {
                                // AttackCheck sets actionAddTime back to 0 when a card attacks or
                                // fires its summon skill, so those wait actionTime apart; a card
                                // that does neither passes on the next frame.
                                actionAddTime += Time.deltaTime;
                                //アクション間待ち
                                if (actionAddTime > actionTime)
                                {
                                    //破壊されていたら処理しない
                                    if (DataList[actionCount].obj != null)
                                    {
                                        //攻撃checkできるか
                                        if (DataList[actionCount].obj.GetComponent<ActiveCardController>().nowAttackTime <= 0 ||
                                            DataList[actionCount].obj.GetComponent<ActiveCardController>().SamonSkillFlg)
                                        { DataList[actionCount].obj.SendMessage("AttackCheck"); }
                                    }
                                    // The index advances even for a destroyed or not-ready card,
                                    // so such cards are skipped without ending the pass.
                                    actionCount++;
                                    //終わり
                                    if (actionCount >= DataList.Count)
                                    {
                                        // On the next frame both flags are false, so the else
                                        // below requests TRUNEND; if CheckActionCard found no
                                        // cards, the turn ends the same way without any action.
                                        actionCount = 0; actionEndFlg = false;
                                    }
                                }
                            }
                            else { nextStep = STEP.TRUNEND; }
                        }
                        break;
                    // TrunStart, run 0.8 s later, requests TRUNSTART; until then the flag stops a
                    // second Invoke.
                    case STEP.TRUNEND:
                        //終了時の処理
                        if (TrunEndFlg == false)
                        {
                            //少し置いて
                            Invoke("TrunStart", 0.8f);
                            TrunEndFlg = true;
                        }
                        break;
                }
            }
            //次のステップ処理
            else
            {
                // One-time entry work for the requested step.
                switch (nextStep)
                {
                    // Play is re-enabled later in DellTrunText, not here.
                    case STEP.TRUNSTART:
                        //ターン表示
                        ShowTrunText();
                        break;
                    case STEP.TRUNACTION:
                        // Starts the gap timer at zero so the first card waits a full actionTime
                        // after the list is built.
                        actionAddTime = 0f;
                        NextButton.SetActive(false);

                        //ウインドウが開いていたら消す
                        if (window.activeSelf == true)
                        {
                            GetComponent<CardChoose>().ActiveCardRerese();
                        }

                        //カードが回っている間はプレイできないようにする
                        GlobalParam.PlayableFlg = false;
                        break;
                    // At tutorial steps 1 and 2 the cost update is left to CalTyutoreal, which
                    // runs CostTask before its texture; TrunEndFlg set to true holds the turn end
                    // until TyutorealButton releases it.
                    case STEP.TRUNEND:
                        //チュートリアルなら
                        if (GlobalParam.TyutorealFlg == true && tyutorealNum == 1)
                        {
                            Invoke("CalTyutoreal", 1.0f);
                            GlobalParam.ShowTyutorealFlg = true;
                            TrunEndFlg = true;
                        }
                        else if (GlobalParam.TyutorealFlg == true && tyutorealNum == 2)
                        {
                            Invoke("CalTyutoreal", 1.0f);
                            GlobalParam.ShowTyutorealFlg = true;
                            TrunEndFlg = true;
                            GlobalParam.ShowTyutorealFlg = true;
                        }
                        else
                        {
                            //コスト上げ
                            TrunWaitAddTime = 0.0f;
                            // CostTask also clears actionEndFlg, so no pass continues into the
                            // next turn.
                            CostTask();
                        }
                        break;
                }
                // The copy comes after the entry work, so the per-frame case for the new step
                // first runs on the next frame.
                nowStep = nextStep;
                //ステップ管理変数を初期化
                nextStep = STEP.NONE;
            }

        }
    }

    //攻撃時間表示
    void AttackTimeView()
    {
        // Both arrays are read with the same index, and every occupied slot on either side gets
        // ViewTime to refresh its attack-time display.
        for (int i = 0; i < GlobalParam.PlayerCardPos.Length; i++)
        {
            if (GlobalParam.PlayerCardPos[i] != null)
            {
                GlobalParam.PlayerCardPos[i].SendMessage("ViewTime", 0.0f);
            }
            if (GlobalParam.EnemyCardPos[i] != null)
            {
                GlobalParam.EnemyCardPos[i].SendMessage("ViewTime", 0.0f);
            }
        }
    }

    //コスト更新
    void CostTask()
    {
        // Negative costs are raised to 0 before the increase, so a cost of -3 with a speed of 5
        // becomes 5, not 2.
        if (GlobalParam.PlayerNowCost < 0) { GlobalParam.PlayerNowCost = 0; }
        if (GlobalParam.EnemyNowCost < 0) { GlobalParam.EnemyNowCost = 0; }
        //コストの増加値
        GlobalParam.PlayerNowCost += PlayerTimeSpeed;
        GlobalParam.EnemyNowCost += EnemyTimeSpeed;
        //MAXコスト補正
        if (GlobalParam.PlayerNowCost > GlobalParam.PlayerMaxCost) { GlobalParam.PlayerNowCost = GlobalParam.PlayerMaxCost; }
        // Example: cost 8 plus 5 with a maximum of 10 ends at 10.
        if (GlobalParam.EnemyNowCost > GlobalParam.EnemyMaxCost) { GlobalParam.EnemyNowCost = GlobalParam.EnemyMaxCost; }
        //コスト表示
        GetComponent<BattleUIController>().ShowCost("Player");
        GetComponent<BattleUIController>().ShowCost("Enemy");
        //アクションスタート
        actionEndFlg = false;
    }
    //アクション判断処理
    void CheckActionCard()
    {
        //リスト初期化
        DataList.Clear();
        // For each slot the player card is handled before the enemy card. An opened card loses one
        // attack-time point, floored at 0, while a newly placed card is only marked open, so its
        // countdown starts next turn: with an attack time of 2, placed on turn N, it opens on N,
        // drops to 1 on N+1 and acts on N+2.
        for (int i = 0; i < GlobalParam.PlayerCardPos.Length; i++)
        {
            //オブジェクトがnullじゃないなら
            if (GlobalParam.PlayerCardPos[i] != null)
            {
                //チェック済みなら
                if (GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().CardOpenFlg == true)
                {
                    //カードをひっくり返し終わっている場合のみ
                    GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().nowAttackTime--;
                    //攻撃時間が0未満なら
                    if (GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().nowAttackTime < 0) { GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().nowAttackTime = 0; }
                    //戦闘時間セット
                    GlobalParam.PlayerCardPos[i].SendMessage("ViewTime", 0.0f);
                }
                else
                {
                    GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().CardOpenFlg = true;
                }
                //格付け値計算
                int rating = CheckRating(GlobalParam.PlayerCardPos[i]);
                //時間が0のカードを抜き取っていく
                if (GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().nowAttackTime <= 0 || GlobalParam.PlayerCardPos[i].GetComponent<ActiveCardController>().SamonSkillFlg)
                {
                    // A card joins the list when its attack time has reached 0 or its summon flag
                    // is set.
                    DataList.Add(new ActionCardData(rating, GlobalParam.PlayerCardPos[i]));
                }
            }
            //オブジェクトがnullじゃないなら
            if (GlobalParam.EnemyCardPos[i] != null)
            {
                //チェック済みなら
                if (GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().CardOpenFlg == true)
                {
                    //カードをひっくり返し終わっている場合のみ
                    GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().nowAttackTime--;
                    //攻撃時間が0未満なら
                    if (GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().nowAttackTime < 0) { GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().nowAttackTime = 0; }
                    //戦闘時間セット
                    GlobalParam.EnemyCardPos[i].SendMessage("ViewTime", 0.0f);
                }
                else
                {
                    GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().CardOpenFlg = true;
                }
                //格付け値計算
                int rating = CheckRating(GlobalParam.EnemyCardPos[i]);
                //時間が0のカードを抜き取っていく
                if (GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().nowAttackTime <= 0 || GlobalParam.EnemyCardPos[i].GetComponent<ActiveCardController>().SamonSkillFlg)
                {
                    DataList.Add(new ActionCardData(rating, GlobalParam.EnemyCardPos[i]));
                }
            }
        }
        //リストの中身をソート
        if (DataList.Count > 0)
        {
            // Sorted high to low by rating; actionEndFlg starts the one-at-a-time pass in Update.
            DataList.Sort(ActionCardData.CompareRATINGDesc);
            actionEndFlg = true;
        }
    }

    //格付けチェック
    int CheckRating(GameObject obj)
    {
        //計算用数値
        int rating = 0;
        // The value in column 0 of CardData.CardDatas for this card dominates the rating, attack
        // and life break ties, and the random value breaks the ties that remain.
        int ID = CardData.CardDatas[obj.GetComponent<CardView>().cardID, 0];
        int AT = obj.GetComponent<ActiveCardController>().nowAT;
        int DF = obj.GetComponent<ActiveCardController>().nowLife;
        // Random.Range with integer bounds excludes the maximum, so this is 0 to 8.
        int random = Random.Range(0, 9);
        //計算
        rating += (ID * 10000) + (AT * 10) + (DF * 10) + random;
        //召喚されたカードならポイント加算最優先で格王のターンにさせる
        if (obj.GetComponent<ActiveCardController>().SamonSkillFlg == true) { rating += 100000; }
        // Example: a column value of 3, attack 4 and life 5 give 30000 + 40 + 50 + r, from 30090
        // to 30098; a summon flag adds 100000, so summoned cards act first.
        return rating;
    }

    //決定ボタン
    public void NextTrun()
    {
        //チュートリアルのボードが出ていない、プレイできる状態の時
        if (tyutorealTextureFlg == false && GlobalParam.PlayableFlg == true)
        {
            //SE
            soundController.SoundPlay(30);
            // Ignored while play is locked, which includes the whole action phase, since the
            // TRUNACTION entry clears PlayableFlg.
            nextStep = STEP.TRUNACTION;
            //カードの配置チェック
            CheckActionCardFlg = true;
            //tutorealTutorealNextButtonハンドを消す
            if (tutorealNextButtonHand.activeSelf == true)
            {
                tutorealNextButtonHand.SetActive(false);
            }
        }
    }
    //ターン表示処理
    void ShowTrunText()
    {
        // The banner is placed first and then parented to the UI panel. Its scale is set to 1
        // after parenting, since parenting keeps the world scale.
        Vector3 pos = new Vector3(0.0f, 0.15f, 0.0f);
        GameObject obj = Instantiate(gameTextObj, pos, gameTextObj.transform.rotation) as GameObject;
        obj.transform.parent = uiPlanel.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    //ゲームテキスト破壊時直行
    public void DellTrunText()
    {
        // On the first tutorial turn the enemy AI still runs, but the next button stays hidden and
        // play stays locked; CalTyutoreal shows the first texture after 1 s.
        if (GlobalParam.TyutorealFlg == true && tyutorealNum == 0)
        {
            enemyController.CallAI();
            NextButton.SetActive(false);
            AttackTimeView();
            Invoke("CalTyutoreal", 1.0f);
            GlobalParam.ShowTyutorealFlg = true;
        }
        else
        {
            enemyController.CallAI();
            NextButton.SetActive(true);
            AttackTimeView();
            // Unlocks play so that NextTrun and card placement take effect.
            GlobalParam.PlayableFlg = true;
        }
    }
    //ターン開始
    void TrunStart() { nextStep = STEP.TRUNSTART; }

    //チュートリアルの画像を選択し送る
    void CalTyutoreal()
    {
        //プレイ出来なくしておく
        GlobalParam.PlayableFlg = false;

        tyutorealTextureFlg = true;
        // Steps 1 and 2 run the turn-end cost update that Update skipped for them; a step above 4
        // shows nothing but still advances the counter.
        switch (tyutorealNum)
        {
            case 0:
                tyutorealController.ShowTexture(0);
                break;
            case 1:
                //ターン切り替え時の値を初期化
                TrunWaitAddTime = 0.0f;
                //コスト上げ
                CostTask();
                tyutorealController.ShowTexture(7);
                break;
            case 2:
                //ターン切り替え時の値を初期化
                TrunWaitAddTime = 0.0f;
                //コスト上げ
                CostTask();
                tyutorealController.ShowTexture(9);
                break;
            case 3:
                tyutorealController.ShowTexture(11);
                break;
            case 4:
                tyutorealController.ShowTexture(12);
                break;
        }
        // Advanced after the texture is shown, so every other method sees the following step
        // number.
        tyutorealNum++;
    }

    //ボタンで次テキスト
    public void TyutorealButton()
    {
        // The counter was already advanced, so case 2 releases the turn end held at step 1, and
        // case 3 releases the one held at step 2 and also unlocks play.
        switch (tyutorealNum)
        {
            case 1:
                //プレイ出来るようにする
                GlobalParam.PlayableFlg = true;
                break;
            case 2:
                TrunEndFlg = false;
                break;
            case 3:
                GlobalParam.PlayableFlg = true;
                TrunEndFlg = false;
                break;
            case 4:
                GlobalParam.PlayableFlg = true;
                TrunEndFlg = false;
                break;
        }

        // Clearing both flags lets NextTrun and the frozen action phase resume.
        tyutorealTextureFlg = false;
        GlobalParam.ShowTyutorealFlg = false;
    }

    //カードが死んだ時の処理
    public void CheckDeadCard()
    {
        // Only the first card death during tutorial step 3 triggers this, because TrunEndFlg is
        // set right away; it also holds the turn end until TyutorealButton clears it.
        if (GlobalParam.TyutorealFlg == true && tyutorealNum == 3 && TrunEndFlg == false)
        {
            Invoke("CalTyutoreal", 2.0f);
            GlobalParam.ShowTyutorealFlg = true;
            TrunEndFlg = true;
        }
    }

    //引き分けテキストタスク
    public void CheckResultCard()
    {
        // Shows the tutorial step 4 texture after 1 s.
        if (GlobalParam.TyutorealFlg == true && tyutorealNum == 4)
        {
            Invoke("CalTyutoreal", 1.0f);
            GlobalParam.ShowTyutorealFlg = true;
        }
    }

    //ネクストボタン
    public void ShowNextButton() 
    {
        NextButton.SetActive(true);
    }

    //ステップ
    public enum STEP
    {
        /// <summary>
        /// NONE means no pending transition; only nextStep is compared with it.
        /// </summary>
        NONE = -1,
        TRUNSTART = 0,
        TRUNACTION = 1,
        TRUNEND = 2,
    }
}
