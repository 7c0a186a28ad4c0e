/*
 * Shows one card and chooses its behaviour by the GameObject tag. A "ChooseCard" re-tints itself
 * during the GAME step after InstanceCard runs or the turn number changes, greying out when the
 * cost or a free slot in its row is lacking. An "ActiveCard" turns face-up and plays its sound
 * once its ActiveCardController reports CardOpenFlg. A "ListCard" checks once after each
 * ShowHaveText call whether GlobalParam.UseCardCount marks it unusable. Card data comes from row
 * cardID of CardData.CardDatas, whose columns 0 to 4 and 6 hold type, position, AT, life, attack
 * time and cost.
 */
using UnityEngine;

public class CardView : MonoBehaviour
{
    public int deckNum = -1;
    public UILabel ATlabel;
    public UILabel LIFElabel;
    public UILabel TIMElabel;
    public UISprite CardChara;
    public UISprite CardBease;
    public UISprite CardFleam;
    public UISprite CardCaracter;
    public UISprite StateFlaem;
    //---カード共通情報
    public int cardID;
    public int type;
    private string name;
    /// <summary>
    /// Column 1 of the card row; CheckCost treats 0 as slots 0 to 2 of PlayerCardPos and 1 as slots
    /// 3 to 5, and the base sprite takes the "-F" suffix for 0 and "-B" otherwise.
    /// </summary>
    private int pos;
    public int AT;
    public int Life;
    public int AttackTime;
    private int Cost;
    /// <summary>
    /// Base colour captured in Start and restored when the card becomes playable again.
    /// </summary>
    private Color defaltColor;
    public Color costShortColor;
    //---

    //---フィールドカード管理情報
    public bool OpenFlg;
    /// <summary>
    /// Set by InstanceCard so the next GAME-step Update of a chosen card re-runs CheckCost.
    /// </summary>
    private bool DeadCheck;
    public bool ActiveFlg;
    private int deadCaedPos;
    /// <summary>
    /// Turn number at the last cost check; a change triggers a new check.
    /// </summary>
    private int oldtrun;
    public Color CountNormalColor, CountZeroColor;

    //---ショップ管理情報
    public UILabel haveText;
    /// <summary>
    /// Set by HaveNumCheck when the card is marked unusable; nothing in this class clears it.
    /// </summary>
    public bool NotUseFlg;
    public UIAtlas[] atlas;
    private int haveNum;

    //---音声管理
    private EndingSoundController soundController;
    public int cardOpenAudio;

    //---状態管理
    private bool notCheckActiveCardFlg;
    /// <summary>
    /// Cleared by ShowHaveText and set by HaveNumCheck, so each ShowHaveText call leads to one
    /// check on a later frame of a listed card.
    /// </summary>
    private bool haveNumCheckFlg;

    //---初期化処理
    void Start()
    {
        // Captured before any tinting so CheckCost can restore the normal look; CountNormalColor
        // likewise takes the label's initial colour.
        defaltColor = CardBease.color;
        oldtrun = GlobalParam.trunNum;
        CountNormalColor = TIMElabel.color;

        // Only active cards look up the sound controller, and the ActiveCard branch of Update is
        // the only place it is used.
        if (gameObject.tag == "ActiveCard")
        {
            soundController = GameObject.FindWithTag("SoundController").GetComponent<EndingSoundController>();
        }
    }

    //---ゲーム更新処理
    void Update()
    {
        if (gameObject.tag == "ChooseCard")
        {
            if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
            {

                // DeadCheck takes priority and leaves oldtrun unchanged, so a turn change in the
                // same frame triggers another check on the following frame.
                if (DeadCheck)
                {
                    DeadCheck = false;
                    CheckCost();
                }
                else if (oldtrun != GlobalParam.trunNum)
                {
                    CheckCost();
                    oldtrun = GlobalParam.trunNum;
                }
            }
        }
        else if(gameObject.tag == "ActiveCard")
        {
            // Runs once, because OpenFlg stays true after the card is filled in, drawn at depth
            // 10, its rotation tween started and the open sound played.
            if (OpenFlg == false && GetComponent<ActiveCardController>().CardOpenFlg)
            {
                
                InstanceCard(cardID);
                OpenFlg = true;
                CardBease.depth = 10;
                this.GetComponent<TweenRotation>().enabled = true;
                soundController.SoundPlay(cardOpenAudio);
            }
        }else if(gameObject.tag == "ListCard")
        {
            if (!haveNumCheckFlg)
            {
                HaveNumCheck(); 
            }
        }
    }

    //---自分のカードが選択可能か判定
    public void CheckCost()
    {
        // Playable only when the cost fits the player's current cost, the card is active and its
        // row has an empty slot; e.g. cost 3 with 4 available, position 1 and PlayerCardPos[4]
        // null keeps the default colours. Any other position value leaves returnFlg false, so the
        // card is tinted.
        if (Cost <= GlobalParam.PlayerNowCost && ActiveFlg)
        {
            bool returnFlg = false;
            switch (pos)
            {
                case 0:
                    for (int i = 0; i < 3; i++)
                    {
                        if (GlobalParam.PlayerCardPos[i] == null)
                        {
                            returnFlg = true;
                            break;
                        }
                    }
                    break;
                case 1:
                    for (int i = 3; i < 6; i++)
                    {
                        if (GlobalParam.PlayerCardPos[i] == null)
                        {
                            returnFlg = true;
                            break;
                        }
                    }
                    break;
            }
            //---Cost - 返せる状態
            if (returnFlg)
            {
                CardBease.color = defaltColor;
                CardCaracter.color = defaltColor;
                CardFleam.color = defaltColor;
                StateFlaem.color = defaltColor;
            }
            else//---Cost + 返せない状態
            {
                CardBease.color = costShortColor;
                CardCaracter.color = costShortColor;
                CardFleam.color = costShortColor;
                StateFlaem.color = costShortColor;
            }
        }
        else
        {
            CardBease.color = costShortColor;
            CardCaracter.color = costShortColor;
            CardFleam.color = costShortColor;
            StateFlaem.color = costShortColor;
        }
    }
    //---カードを裏向きで準備
    private void InstanceReady(int _id)
    {
        // Picks the atlas by id and shows the back sprite at depth 20; no stats are loaded here.
        cardID = _id;
        if (cardID < 48)
        {
            CardChara.atlas = atlas[0];
        }
        else
        {
            CardChara.atlas = atlas[1];
        }
        CardBease.depth = 20;
        CardBease.spriteName = "CardBack";
   }
    //---カードの情報を実態化させる
    public void InstanceCard(int _id)
    {
        // Loads name, stats and cost from the card's data row, writes the labels and picks frame
        // sprites; type values 0 to 3 each select a numbered sprite pair, and any other type
        // leaves the previous sprites. Also sets ActiveFlg, which CheckCost requires.
        cardID = _id;
        ActiveFlg = true;
        if (cardID < 48)
        {
            CardChara.atlas = atlas[0];
        }
        else
        {
            CardChara.atlas = atlas[1];
        }
        // The Japanese name table is used only when langage equals JAPAN, otherwise the English
        // one.
        if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
        {
            name = CardData.CardNameJp[cardID];
        }
        else
        {
            name = CardData.CardNameEn[cardID];
        }
        pos = CardData.CardDatas[cardID, 1];
        AT = CardData.CardDatas[cardID, 2];
        ATlabel.text = AT.ToString();
        Life = CardData.CardDatas[cardID, 3];
        LIFElabel.text = Life.ToString();
        AttackTime = CardData.CardDatas[cardID, 4];
        TIMElabel.text = AttackTime.ToString();
        Cost = CardData.CardDatas[cardID, 6];
        CardChara.spriteName = "Card_" + cardID;
        type = CardData.CardDatas[cardID, 0];
        CardFleam.gameObject.SetActive(true);
        switch (type)
        {
            case 0:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam0-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam0-B";
                }
                CardFleam.spriteName = "Flame0-W";
                break;
            case 1:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam1-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam1-B";
                }
                CardFleam.spriteName = "Flame1-W";
                break;
            case 2:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam2-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam2-B";
                }
                CardFleam.spriteName = "Flame2-W";
                break;
            case 3:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam3-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam3-B";
                }
                CardFleam.spriteName = "Flame3-W";
                break;
        }
        // A zero attack time shows in CountZeroColor at once.
        if (AttackTime == 0) { TIMElabel.color = CountZeroColor; }
        else { TIMElabel.color = CountNormalColor; }

        DeadCheck = true;
    }
    /// <summary>
    /// Overwrites the label only; the Life field keeps its loaded value.
    /// </summary>
    public void ViewLife(int num)
    {
        LIFElabel.text = num.ToString();
    }
    public void ViewAT(int num)
    {
        ATlabel.text = num.ToString();
    }
    /// <summary>
    /// A zero argument is replaced by ActiveCardController.nowAttackTime. Non-negative values are
    /// written to the label and negative ones leave the text unchanged; zero or below turns it
    /// CountZeroColor only once the card is open, and positive values restore CountNormalColor.
    /// E.g. 0 with nowAttackTime 2 shows "2" in the normal colour.
    /// </summary>
    public void ViewTime(int num)
    {
        if (num == 0)
        {
            num = GetComponent<ActiveCardController>().nowAttackTime;
        }

        if (num >= 0)
        {
            TIMElabel.text = num.ToString();
        }
        if (num <= 0)
        {
            if (OpenFlg)
            {
                TIMElabel.color = CountZeroColor;
            }
        }
        else
        {
            TIMElabel.color = CountNormalColor;
        }
    }
    /// <summary>
    /// ショップ情報表示関数
    /// </summary>
    public void ShowHaveText(int _haveNum, bool _notCheckActiveCardFlg)
    {
        // Stores the count, e.g. 3 shows " x 3", and clears haveNumCheckFlg so the ListCard branch
        // of Update runs HaveNumCheck on its next frame.
        haveNum = _haveNum;
        haveText.text = " x " + haveNum.ToString();
        notCheckActiveCardFlg = _notCheckActiveCardFlg;
        haveNumCheckFlg = false;
    }
    /// <summary>
    /// Only when notCheckActiveCardFlg is set, scans UseCardCount for the first row whose column 0
    /// equals cardID; a -1 in its column 2 tints the card and sets NotUseFlg. The scan stops at
    /// that first match, and haveNumCheckFlg is set even when nothing matches, so the check does
    /// not repeat.
    /// </summary>
    private void HaveNumCheck()
    {
        if (notCheckActiveCardFlg)
        {
            int[,] inHaveData = GlobalParam.UseCardCount;
            int maxCount = inHaveData.GetLength(0);

            for (int i = 0; i < maxCount; i++)
            {
                if (inHaveData[i, 0] == cardID)
                {
                    if (inHaveData[i, 2] == -1)
                    {
                        CardBease.color = costShortColor;
                        CardCaracter.color = costShortColor;
                        CardFleam.color = costShortColor;
                        StateFlaem.color = costShortColor;

                        NotUseFlg = true;
                    }
                    break;
                }
            }
        }
        haveNumCheckFlg = true;
    }

    /// <summary>
    /// Display-only variant of InstanceCard with the same atlas, name, sprite and frame choice, but
    /// stats, cost, ActiveFlg and DeadCheck are left untouched and the frame object is not
    /// activated.
    /// </summary>
    public void ShowCardInfo(int _id)
    {
        cardID = _id;
        if (cardID < 48)
        {
            CardChara.atlas = atlas[0];
        }
        else
        {
            CardChara.atlas = atlas[1];
        }
        if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
        {
            name = CardData.CardNameJp[cardID];
        }
        else
        {
            name = CardData.CardNameEn[cardID];
        }
        pos = CardData.CardDatas[cardID, 1];
        CardChara.spriteName = "Card_" + cardID;
        type = CardData.CardDatas[cardID, 0];
        switch (type)
        {
            case 0:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam0-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam0-B";
                }
                CardFleam.spriteName = "Flame0-W";
                break;
            case 1:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam1-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam1-B";
                }
                CardFleam.spriteName = "Flame1-W";
                break;
            case 2:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam2-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam2-B";
                }
                CardFleam.spriteName = "Flame2-W";
                break;
            case 3:
                if (pos == 0)
                {
                    CardBease.spriteName = "Fleam3-F";
                }
                else
                {
                    CardBease.spriteName = "Fleam3-B";
                }
                CardFleam.spriteName = "Flame3-W";
                break;
        }
    }
}
