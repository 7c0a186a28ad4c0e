/*
 * Runs the end-of-battle result screen and decides win or loss from the player's remaining life.
 * It reveals turns, life lost and score on staggered timers, and on a win it then shows rank stars
 * and awards gold. Update counts the score down into experience a step per frame, raising the
 * level each time the bar fills. The Home and link buttons stay inert until ButtonActive, which
 * runs 2.8 s after the gold is saved.
 */
using UnityEngine;

public class Result : MonoBehaviour {
	/// <summary>
	/// True only when life is above zero at Start; it is set before GetResultData and ScoreCheck,
	/// which both read it.
	/// </summary>
	bool PlayerWinFlg;
	public UILabel resultText;
	public UILabel timeText;
	public UILabel lifeText;
	public UILabel scoreText;

	public GameObject[] stars;

	public int[] rankScore;

	public Color loseColor;

	bool buttonActiveFlg;

	public GameObject goldGetPlate;

	public GameObject newLabel;

	public UISlider expBar;
	public UILabel expText;

	public GameObject levelUpObj;

	public GameObject subButton;
	public GameObject DetelWindow;

	int tmpScore;
	public EndingSoundController soundController;

	float hideAddTime;

	bool AddExpEndFlg;
	int NowExp;

	public int levelUpAudio;
	public int addEXPAudio;
	public int winAudio;
	public int loseAudio;
	bool windowOpenFlg;
	public int showResultIncedentAudio;
	int getGold;

	bool endingFlg;
	public int goldGetAudio;

	int starShowCount;
	public int showStarAudio;

	float Score;
	string reviewURL = "https://play.google.com/store/apps/developer?id=Example.Studio";

	// Use this for initialization
	void Start () {
		if(GlobalParam.PlayerNowLife > 0){
			PlayerWinFlg = true;
		}

		GetResultData();

		tmpScore = ScoreCheck();

		NowExp = GlobalParam.PlayerExp;
	}

	// Update is called once per frame
	void Update () {
		if(!AddExpEndFlg){
			AddEXP();
		}
	}

	void AddEXP(){
		// The third PlayerStats column is the experience needed for the current level; zero or
		// less shows MAX and ends the count.
		int maxExp = GlobalParam.PlayerStats[GlobalParam.PlayerLevel,2];

		if(maxExp > 0){

			// The step shrinks as tmpScore runs down. With Score 3500 it moves 42 per frame while
			// tmpScore is at least 350, then 35, then 5 once a full step would leave 10 or less,
			// and 1 below 20.
			if(tmpScore < 1){
				AddExpEndFlg = true;
				GlobalParam.PlayerExp = NowExp;
				DataSave();

				subButton.SetActive(true);
			}else if(tmpScore < 20){
				tmpScore --;
				NowExp ++;
			}else if(tmpScore < Score * 0.1f){
				if(tmpScore - (int)(Score * 0.01f) > 10 && (int)(Score * 0.01f) > 1){
					tmpScore -= (int)(Score * 0.01f);
					NowExp += (int)(Score * 0.01f);
				}else{
					tmpScore -= 5;
					NowExp += 5;
				}
			}else if(tmpScore >= Score * 0.1f){
				if(tmpScore - (int)(Score * 0.012f) > 10 && (int)(Score * 0.012f) > 1){
					tmpScore -= (int)(Score * 0.012f);
					NowExp += (int)(Score * 0.012f);
				}else{
					tmpScore -= 5;
					NowExp += 5;
				}
			}


			soundController.SoundPlay(addEXPAudio);
			expText.text = NowExp + " / " + maxExp;
			expBar.value = (float)NowExp / (float)maxExp;
		
			// Extra experience carries into the next level; the stamina key is refilled to 6 and
			// DataSave runs at once.
			if(NowExp >= maxExp){
				NowExp = NowExp - maxExp;

				GlobalParam.PlayerLevel ++;
				levelUpObj.SetActive(true);
				Invoke("HideLevelUp",1.5f);
				hideAddTime = 0;

				soundController.SoundPlay(levelUpAudio);

				PlayerPrefs.SetInt("PlayerStamina",6);

				DataSave();
			}
		}else{
			AddExpEndFlg = true;
			expText.text = "MAX";
			subButton.SetActive(true);
		}
	}

	void HideLevelUp(){
		levelUpObj.SetActive(false);
	}

	void DataSave(){
		PlayerPrefs.SetInt("PlayerLevel",GlobalParam.PlayerLevel);
		PlayerPrefs.SetInt("PlayerExp",GlobalParam.PlayerExp);
	}

	void GetResultData(){
		if(PlayerWinFlg){
			resultText.text = "决胜";
			resultText.gameObject.GetComponent<TweenScale>().enabled = true;

			soundController.SoundPlay(winAudio);

		}else{
			resultText.text = "败北";
			resultText.color = loseColor;

			soundController.SoundPlay(loseAudio);

		}

		// Reveal order: turns at 0.4 s, life lost at 0.8 s, score at 1.2 s and, on a win only,
		// stars at 1.6 s. On a loss, ShowScore awards the gold instead.
		Invoke("ShowTime",0.4f);
		Invoke("ShowLife",0.8f);
		Invoke("ShowScore",1.2f);
		if(PlayerWinFlg){
			Invoke("RankShow",1.6f);
		}
	}

	void GetGoldShow(){
		int getGoldNum = PlayerPrefs.GetInt("Gold");
		getGoldNum += getGold;
		PlayerPrefs.SetInt("Gold",getGoldNum);
		PlayerPrefs.Save();

		Invoke("ShowGoldGetPlate",1.0f);
		Invoke("ButtonActive",2.8f);
	}

	void ButtonActive(){
		if(windowOpenFlg){
			DetelWindow.SetActive(true);
		}

		buttonActiveFlg = true;
	}

	void ShowTime(){
		soundController.SoundPlay(showResultIncedentAudio);
	    timeText.text = GlobalParam.trunNum.ToString();
	}

	void ShowLife(){
		float difLife = GlobalParam.PlayerMaxLife - GlobalParam.PlayerNowLife;
		soundController.SoundPlay(showResultIncedentAudio);
		lifeText.text = difLife.ToString();
	}

	void ShowScore(){
		soundController.SoundPlay(showResultIncedentAudio);

		// Recomputes the score into a local variable; the tmpScore field that AddEXP drains is
		// left alone.
		int tmpScore = ScoreCheck();
		scoreText.text = tmpScore.ToString();

		int chapterNum = GlobalParam.MissionID;
		// The best score is stored per mission ID; a higher score replaces it and shows the new
		// label.
		int hiScore = PlayerPrefs.GetInt("MissionScore" + chapterNum);
		if(hiScore < tmpScore){
			newLabel.SetActive(true);
			PlayerPrefs.SetInt("MissionScore" + chapterNum,tmpScore);
		}
		if(!PlayerWinFlg){
			getGold = 1;
			GetGoldShow();
		}
	}

	void RankShow(){
		int clerRank = RankCheck(ScoreCheck());
		int showStarNum = 0;
		int getShowStarNum = 0;
		// The do-while schedules one star per rank, 0.15 s apart, and always at least one.
		do{
			showStarNum ++;
			Invoke("ShowStar",showStarNum * 0.15f);
		} while(clerRank - showStarNum >0);



		int chapterNum = GlobalParam.MissionID;
		int nextChapterNum = chapterNum + 1;


		if(PlayerPrefs.HasKey("MissonCler" + chapterNum)){
			getShowStarNum = PlayerPrefs.GetInt("MissonCler" + chapterNum);
		}


		if(nextChapterNum > EnemyData.MissionData.GetLength(0)){
			nextChapterNum = EnemyData.MissionData.GetLength(0);
		}

		getGold = 2;

		// Gold is 2 plus a bonus for each star rank earned for the first time: going from 0 to 3
		// stars adds 0+1+2, for 5 in all.
		if(getShowStarNum < clerRank){
			do{
				getShowStarNum ++;
				switch(getShowStarNum){
				case 1:
					getGold += 0;
					break;
				case 2:
					getGold ++;
					break;
				case 3:
					getGold += 2;
					break;
				}
			} while(getShowStarNum < clerRank);

			PlayerPrefs.SetInt("MissonCler" + chapterNum,clerRank);

			if (!PlayerPrefs.HasKey ("MissonCler" + nextChapterNum)) {
				// Missions group in threes, so unlocking mission 3 from CarrentMisson 2 moves from
				// group 1 to group 2 and flags the window that ButtonActive shows.
				float nowMissionId = PlayerPrefs.GetInt ("CarrentMisson") / 3 + 1;

				PlayerPrefs.SetInt ("MissonCler" + nextChapterNum, 0);
				PlayerPrefs.SetInt ("CarrentMisson", nextChapterNum);


			
				float nextMissionId = nextChapterNum / 3 + 1;

				if ((int)nowMissionId != (int)nextMissionId) {
					windowOpenFlg = true;
				}
			}

			// Clearing the last mission for the first time marks the game cleared, and HomeButton
			// then loads the ending scene.
			if(chapterNum >= EnemyData.MissionData.GetLength(0) - 1 && !PlayerPrefs.HasKey("GameClear")){
				endingFlg = true;
				PlayerPrefs.SetString("GameClear","true");
			}
		}

		GetGoldShow();
	}

	void ShowGoldGetPlate(){
		goldGetPlate.SetActive(true);
		goldGetPlate.GetComponentInChildren<UILabel>().text = " X " + getGold.ToString() +" GET!";

		soundController.SoundPlay(goldGetAudio);
	}

	void ShowStar(){
		stars[starShowCount].SetActive(true);
		starShowCount ++;
		soundController.SoundPlay(showStarAudio);
	}

	int RankCheck(int score){
		// Rank is the index of the first threshold at or above the score, or 3 if there is none:
		// thresholds {1000,2000,3000} give rank 1 for a score of 1500.
		int rank = 3;

		for(int i = 0;i < rankScore.Length;i ++){
			if(rankScore[i] >= score){
				rank = i;
				Debug.Log(rankScore[i] + " + " + score);
				break;
			}
		}

		return rank;
	}

	int ScoreCheck(){
		int fullTime = 30;
		// Each turn under 30 is worth 100, with at least 1 turn counted. A win adds up to 2000 for
		// life kept: 10 turns with 15 of 20 life gives 2000 + 1500 = 3500.
		int getPoint = fullTime - GlobalParam.trunNum;
		if(getPoint < 1){
			getPoint = 1;
		}

		Score = 0;
		float lifeRatio = 1f - (float)(GlobalParam.PlayerMaxLife - GlobalParam.PlayerNowLife) / (float)GlobalParam.PlayerMaxLife;
		if(PlayerWinFlg){
			Score = getPoint * 100 + lifeRatio * 2000f;
		}else{
			int clerTurnNum = GlobalParam.trunNum;

			// A loss scores 115 per turn, capped at 20 turns, so at most 2300.
			if(clerTurnNum > 20){
				clerTurnNum = 20;
			}

			Score = clerTurnNum * 115;
		}
		return (int)Score;
	}

	public void HomeButton(){
		// Does nothing until the gold reward finishes, and while a tutorial panel is showing.
		if(buttonActiveFlg && !GlobalParam.ShowTyutorealFlg){
			if(endingFlg){
				Application.LoadLevel("ENDING");
				GlobalParam.nextStep = GlobalParam.STEP.ENDING;
			}else{
				Application.LoadLevel("Home");
				GlobalParam.nextStep = GlobalParam.STEP.TITLE;
			}
			soundController.SoundPlay(TurtorealController.AudioSE.TouchCard);
		}
	}

	public void CloseDetelWindow(){
		DetelWindow.SetActive(false);
	}

	public void MoreGame(){
		if(buttonActiveFlg && !GlobalParam.ShowTyutorealFlg){
			Application.OpenURL(reviewURL);
		}
	}
}
