/*
 * Shows and hides banner and interstitial ads according to GlobalParam.nowStep, polled every frame
 * in Update. Each step's action is guarded by its own flag, and nothing here resets those flags,
 * so each action runs at most once for the life of this component. On the Home title, an
 * interstitial is shown when stamina is zero, otherwise on a PlayerPrefs counter.
 */
using UnityEngine;

public class ADController : MonoBehaviour {

		//弘告の表示非表示したか否かの変数
		bool ShowAdFlg;
		bool HideAdFlg;
		//広告をインターステスシャルを表示したか
		bool PopFlg;
		bool HideAdFlg2;
		bool HideNendFlg;

		public GameObject adMob;
		//nend管理オブジェクトを入れて

		public GameObject nend;

		public string nendInterStacialKey;
		public string nendInterStacialSpot;



		void Update () {
			switch (GlobalParam.nowStep) {

				//タイトルに遷移したタイミングで一度だけインターステスシャル広告を表示
			case GlobalParam.STEP.TITLE:

				if(!PopFlg){
					if(Application.loadedLevelName=="Home"){
						// The nend interstitial is loaded here, before ShowInterstitial may ask
						// nend to show it.
						nend.GetComponent<NendAdInterstitial>().Load(nendInterStacialKey,nendInterStacialSpot);

						adMob.SendMessage("ShowBanner");

						//スタミナがゼロならば必ず表示
						if(GlobalParam.PlayerStamina==0){
							ShowInterstitial();
						}else{						
							//５回に一回インターステス的な広告を表示
							CountInterstitial();
						}
						PopFlg =true;
					}
				}
				break;

			case GlobalParam.STEP.TURTREAL:
				//チュートリアルの時広告非表示
				if(!HideAdFlg){
					adMob.SendMessage("HideBanner");
					HideAdFlg =true;
				}
				break;

			case GlobalParam.STEP.GAMESTANDBY:
				if(!HideNendFlg){
					//nend広告を消す
						nend.SendMessage("Hide");
						HideNendFlg =true;
					}
				break;

			case GlobalParam.STEP.GAME:
				//ゲーム中の時広告非表示
				if(!HideAdFlg2){
					//nend広告を消す
					nend.SendMessage("Hide");
					HideAdFlg2 =true;
				}
				break;

			case GlobalParam.STEP.GAMEEND:
				//ゲーム終了後広告を表示
				if(!ShowAdFlg){
						//チュートリアル中は広告出さない
					if(!GlobalParam.TyutorealFlg){
						nend.SendMessage("Show");
						adMob.SendMessage("ShowBanner");
					}
					// The flag is set even when the tutorial skips the show, so ads stay off for
					// the rest of this step.
					ShowAdFlg =true;
				}
				break;
			}
		}
		
		public void HideAd(){
			adMob.SendMessage("HideBanner");
		}
		public void ShowAd(){
			adMob.SendMessage("ShowBanner");
		}

		void CountInterstitial(){
			int HideTopADCount=0;
			if(PlayerPrefs.HasKey("ADCount")){
				HideTopADCount = PlayerPrefs.GetInt("ADCount");
			}

			//5回タイトルに遷移すると
			if(HideTopADCount>4){
				ShowInterstitial();
				HideTopADCount=0;
			}
			HideTopADCount++;
			PlayerPrefs.SetInt("ADCount",HideTopADCount);

		}
		void ShowInterstitial(){
			int num=0;
			//日本の場合nendとadmobをランダムで表示
			if(GlobalParam.langage==(int)GlobalParam.Language.JAPAN){
				// The integer Range excludes its upper bound, giving 0 or 1; other languages keep
				// 0, always AdMob.
				num = Random.Range(0,2);
			}
			if(num==0){
				adMob.SendMessage("ShowInterStatiolBanner");
			}else{
				// Invoke finds the method by its name string, so renaming ShowNendInterstitial
				// breaks this call.
				Invoke("ShowNendInterstitial",1.5f);
			}
		}

		void ShowNendInterstitial(){
			nend.SendMessage("NendInterSticialShow");
		}
}
