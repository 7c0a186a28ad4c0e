/*
 * Sets up the title scene at start: it picks the language, seeds starter cards on first run,
 * restores gold, loads deck, player and card data, and decides whether the opening story is shown.
 * Update then drives a small step machine on GlobalParam. A step written to nextStep is copied to
 * nowStep on the next frame, and nextStep goes back to NONE. While no step is pending, the current
 * step is handled, which for TITLE means quitting on the Android back key.
 */
using UnityEngine;

public class TitleStateController : MonoBehaviour {

		public GetCardData getCardData;
		public GameObject opningPanel;
		public GameObject homePanel;
		public GameObject soundButton;
		public GameObject backTexture;
		public EndingSoundController soundController;
		
		private bool escapeButton;
	
        // アドモブ
        public GameObject admobObj;
        public GameObject nendObj;

		// Use this for initialization
		void Start () {
	
				Application.targetFrameRate = 60;		//不要パフォーマンス防止：フレームレートを60に設定
				
				if(Application.systemLanguage.ToString() == "Japanese")
				{
						GlobalParam.langage = (int)GlobalParam.Language.JAPAN;
				}
				else
				{
						GlobalParam.langage = (int)GlobalParam.Language.ENGLISH;
				}
				
				//初期（first）カード読み込み（カードデータがない場合）、初期させたいデッキ番号に初期カードを代入する（初期カードの番号はオブジェクト依存）
				if(PlayerPrefs.HasKey("FarstDack") == false)
				{
						// On first run, every deck slot listed in GlobalParam.PlayerDecks gets its
						// "CardID" key set to 1, and the "FarstDack" marker keeps this from
						// repeating.
						for(int i=0;i<GlobalParam.PlayerDecks.Length;i++)
						{
								PlayerPrefs.SetInt("CardID"+GlobalParam.PlayerDecks[i],1);
						}
						PlayerPrefs.SetString("FarstDack","true");
				}

				if(PlayerPrefs.HasKey("Gold"))		//持ち金の引き継ぎ（データが保存されていたら）
				{
						GlobalParam.Gold = PlayerPrefs.GetInt("Gold");
				}
				GetState.GetDeckData();				//プレイヤーのデッキ情報を取得
				GetState.GetPlayerState();			//プレイヤーのレベル情報を取得
				getCardData.GetCardList();			//カードリスト情報を取得
	
		//チュートリアル未読の有無で、ゲームの開始状態（ストーリー開始か、ホーム表示スキップか）を分岐
				if(PlayerPrefs.HasKey("trutreal") == false)
				{
						GlobalParam.TyutorealFlg = true;
				}
				else
				{
						GlobalParam.TyutorealFlg = false;
						GlobalParam.nextStep = GlobalParam.STEP.TITLE;
				}
		
				if(PlayerPrefs.HasKey("trutrealOpning") == false)
				{
						opningPanel.SetActive(true);
				homePanel.SetActive(false);
				soundButton.SetActive(false);
				backTexture.SetActive(false);

						// This replaces any TITLE step chosen above, and the music stays stopped
						// until OpningController.TitleFlgOn starts it.
						GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
                        soundController.BGMPlayer(false);
                }

		}
		
		// Update is called once per frame
		void Update () {
				if( GlobalParam.nextStep == GlobalParam.STEP.NONE )
				{
						switch( GlobalParam.nowStep)
						{
							case GlobalParam.STEP.TITLE:
                                if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && escapeButton == false)
                                {
                                    Destroy(admobObj);
                                    Destroy(nendObj);
                                    Application.Quit();
                                    // Input.GetKey stays true while Escape is held, so this flag
                                    // keeps Quit from running again on later frames.
                                    escapeButton = true;
                                }
			    				break;
							case GlobalParam.STEP.ENDING:
			            		break;
						}
				}
				else
				{
						switch(GlobalParam.nextStep)
						{
							case GlobalParam.STEP.TITLE:
			            		break;
							case GlobalParam.STEP.ENDING:
			            		break;
						}
						GlobalParam.nowStep = GlobalParam.nextStep;
						GlobalParam.nextStep = GlobalParam.STEP.NONE;
				}
		}
}
