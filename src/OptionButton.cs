/*
 * Slides an in-game options menu open and shut during the GAME step, and clears the global
 * playable flag while the menu is open. Opening is refused unless play is already allowed. Closing
 * starts the reverse tween and blocks further toggles until HideWindow, 0.5 s later, restores both
 * flags.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour {
	public GameObject mainWindow;
	public GameObject icon;
	public GameObject helpButton;
	public GameObject soundButton;
	public GameObject endButton;
	public GameObject tyutorealPanel;

	bool openFlg;

	/// <summary>
	/// Set while the close tween runs, so a second tap cannot reopen the menu mid-slide.
	/// </summary>
	bool notActiveFlg;

	// Use this for initialization
	void Start () {
		// Without this saved key, the whole button stays disabled.
		if(!PlayerPrefs.HasKey("trutreal")){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenCloseWindow(){
		if(GlobalParam.nowStep == GlobalParam.STEP.GAME && !notActiveFlg){
			if(!openFlg){
				if(GlobalParam.PlayableFlg){
					mainWindow.SetActive(true);
					GetComponent<TweenPosition>().PlayForward();
					GetComponent<TweenPosition>().enabled = true;
					openFlg = true;
					helpButton.SetActive(true);
					soundButton.SetActive(true);
					endButton.SetActive(true);
					icon.GetComponent<UISprite>().flip = UISprite.Flip.Horizontally;
					// The label follows the stored sound setting; any value other than "On" reads
					// as off.
					if(PlayerPrefs.GetString("Sound") == "On"){
						soundButton.GetComponentInChildren<UILabel>().text = "声音：开";
					} else {
						soundButton.GetComponentInChildren<UILabel>().text = "声音：关";
					}
					GlobalParam.PlayableFlg = false;
				}
			} else {
				Invoke("HideWindow",0.5f);
				icon.GetComponent<UISprite>().flip = UISprite.Flip.Nothing;
				GetComponent<TweenPosition>().PlayReverse();
				GetComponent<TweenPosition>().enabled = true;
				notActiveFlg = true;
			}
		}
	}

	void HideWindow(){
		mainWindow.SetActive(false);
		openFlg = false;
		notActiveFlg = false;
		GlobalParam.PlayableFlg = true;
	}

	public void GameEnd(){
		Application.LoadLevel("Home");
	}

	public void HelpButton(){
		tyutorealPanel.SetActive(true);
		tyutorealPanel.GetComponent<TurtorealController>().ShowTexture(0);
	}
}
