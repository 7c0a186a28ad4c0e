using UnityEngine;

/// <summary>
/// Tutorial and help pages. The next button pages on; the last page of a step closes the panel and
/// hands back to the battle, and after the last page the tutorial is over.
/// </summary>
public class TurtorealController : MonoBehaviour {
	//効果音の番号
	public static class AudioSE {
		public const int TouchCard = 1;
	}

	public UISprite texture;			//ページの画像
	public BattleController battleController;
	public GameObject optionButton;
	public EndingSoundController soundController;

	private int page;
	//各ステップの最初のページ
	private int[] stepStartPage = {0,7,9,11,12};
	private int lastPage = 12;

	public void ShowTexture(int num){
		page = num;
		gameObject.SetActive(true);
		texture.spriteName = "Turtoreal" + page;
	}

	public void NextButton(){
		soundController.SoundPlay(AudioSE.TouchCard);
		page ++;
		if(page <= lastPage && System.Array.IndexOf(stepStartPage, page) < 0){
			ShowTexture(page);
			return;
		}
		gameObject.SetActive(false);
		battleController.TyutorealButton();
		//チュートリアル終了
		if(page > lastPage){
			PlayerPrefs.SetString("trutreal","true");
			PlayerPrefs.Save();
			GlobalParam.TyutorealFlg = false;
			optionButton.SetActive(true);
		}
	}
}
