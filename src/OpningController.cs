/*
 * Plays the opening story as scenes numbered 0 to 9, and each scene is advanced by a click once
 * its minimum time has passed. Nothing runs until TitleFlgOn sets TitleFlg and starts the music.
 * Update works as a two-state loop. While nextNum is 0, it counts time in the current scene NowNum
 * and arms clickFlg once seanTime[NowNum] is exceeded. Click turns the armed flag into nextNum =
 * NowNum + 1, and the next frame applies that scene and returns to waiting. Scene 9 calls
 * StartBattle, which records the opening as seen and swaps the opening panel for the home screen.
 */
using UnityEngine;

public class OpningController : MonoBehaviour {
		
		private bool clickFlg;
		private int seanNum;
		private int nextNum;
		private int NowNum;
		private float seanAddTime;
		public GameObject OpningScroolText;
		public UILabel text;
		public float[] seanTime;	//シーン毎の時間
		public GameObject pointer;	//クリックを促す画像
		public string[] textJp;		//プロローグ字幕
		public string[] textEn;		//プロローグ字幕
		public GameObject TextScroolObj;	//字幕オブジェクト
		public GameObject CassleObj;		//キャッスルオブジェクト
		public GameObject opningPanel;
		public GameObject homePanel;
		public GameObject soundButton;
		public GameObject backTexture;
		public GameObject skipButton;
		public string opningTextJP;
		public string opningTextEN;
		public EndingSoundController soundController;

		private bool TitleFlg;
	
		// Use this for initialization
		void Start () {
		
			// The scrolling intro text follows the system language here, while the subtitles below
			// follow GlobalParam.langage, which TitleStateController.Start sets from the same
			// system language.
			if(Application.systemLanguage.ToString() == "Japanese")
			{
				OpningScroolText.GetComponent<UILabel>().text = opningTextJP;
			}
			else
			{
                OpningScroolText.GetComponent<UILabel>().text = opningTextEN;
			}
		}
		
		// Update is called once per frame
		void Update () {
				if(TitleFlg == true)
				{
				// The button is read while it is held, but Click clears clickFlg and restarts the
				// timer. Holding it therefore advances one scene per scene time, not one scene per
				// frame.
				if(Input.GetMouseButton(0) == true && clickFlg == true)		//クリック入力があったら次のシーンへ
						Click();
				if(nextNum == 0)	//nextNumが0のとき待機状態、それ以外のとき次のシーンへ
				{
					seanAddTime += Time.deltaTime;
					
					if(clickFlg == false)		//ユーザー入力があるまで次へ進まない
					{
							// Scene 0 arms the click without showing the pointer; scenes 1 to 8
							// also show it, so seanTime needs at least 9 entries. With seanTime[1]
							// = 3, a click becomes possible on the first frame after 3 seconds in
							// scene 1.
							switch(NowNum)
							{
							case 0:
									if(seanAddTime > seanTime[NowNum])
									{
											clickFlg = true;
									}
									break;
							case 1:
									if(seanAddTime > seanTime[NowNum])
									{
											clickFlg = true;
											pointer.SetActive(true);
									}
									break;
								case 2:
									if(seanAddTime > seanTime[NowNum])
									{
										clickFlg = true;
										pointer.SetActive(true);
									}
									break;
								case 3:
									if(seanAddTime > seanTime[NowNum])
									{
										clickFlg = true;
										pointer.SetActive(true);
									}
									break;
								case 4:
									if(seanAddTime > seanTime[NowNum])
									{
										clickFlg = true;
										pointer.SetActive(true);
									}
									break;
								case 5:
									if(seanAddTime > seanTime[NowNum])
									{
										clickFlg = true;
										pointer.SetActive(true);
									}
									break;
								case 6:
									if(seanAddTime > seanTime[NowNum])
									{
										clickFlg = true;
										pointer.SetActive(true);
									}
									break;
								case 7:
									if(seanAddTime > seanTime[NowNum])
									{
										clickFlg = true;
										pointer.SetActive(true);
									}
									break;
								case 8:
									if(seanAddTime > seanTime[NowNum])
									{
                                        clickFlg = true;
                                        pointer.SetActive(true);
                                    }
									break;
							}
					}
				}
				else
				{
						switch(nextNum)
						{
							case 1:
								// Leaving scene 0 hides the skip button and the scrolling text and
								// shows the castle, so the skip button is hidden from scene 1 on.
								skipButton.SetActive(false);
								TextScroolObj.SetActive(false);
								CassleObj.SetActive(true);
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									// The subtitle arrays are indexed from 0 for scenes 1 to 8;
									// scene 3, for example, shows textJp[2]. Both arrays therefore
									// need at least 8 entries.
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 2:
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 3:
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 4:
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 5:
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 6:
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 7:
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 8:
								if(GlobalParam.langage == (int)GlobalParam.Language.JAPAN)
								{
									text.text = textJp[nextNum - 1];
								}
								else
								{
									text.text = textEn[nextNum - 1];
								}
								break;
							case 9:
								// After this, NowNum becomes 9, which has no case in the waiting
								// switch, so clickFlg is never armed again and the sequence stays
								// finished.
								StartBattle();
								break;
						}
						// The new scene is applied in a single frame, and its wait starts from the
						// timer reset done in Click.
						NowNum = nextNum;		//現在の状態を格納し、入力待機状態へ
						nextNum = 0;			//ユーザーに新たなイベントがないことを通知する
				}
				}
		}
		
		/// <summary>
		/// クリック入力があったときの処理
		/// </summary>
		private void Click()
		{
				if(clickFlg == true)
				{
						// This only acts once the current scene has armed clickFlg; a click before
						// the scene time has passed is ignored.
						nextNum = NowNum + 1;	//次に行くイベント指定
						clickFlg = false;		//ユーザー入力フラグを初期化
						pointer.SetActive(false);
						seanAddTime = 0;
				}
		}
		
		public void SkipButton()
		{
				// Forcing the flag makes Click advance one scene at once, ignoring the scene
				// timer; from scene 0 this moves to scene 1.
				clickFlg = true;
				Click();
		}
		
		void StartBattle()
		{
			// TitleStateController.Start checks this key and shows the opening panel only when the
			// key is missing.
			PlayerPrefs.SetString("trutrealOpning","true");
            PlayerPrefs.Save();
            homePanel.SetActive(true);
            soundButton.SetActive(true);
            backTexture.SetActive(true);
            opningPanel.SetActive(false);
		}
	
		public void TitleFlgOn()
		{
		    TitleFlg = true;
            soundController.BGMPlayer(true);
		}
}
