using UnityEngine;

/// <summary>
/// Shows nine dialogue lines; each accepts one tap after its delay, and the tap after the last
/// starts the mission.
/// </summary>
public class FinalBattleTalk : MonoBehaviour {
	public UILabel text;								//ラベル
	/// <summary>
	/// Indexed by the current line, 0 to 8, so nine delays in seconds are needed.
	/// </summary>
	public float[] seanTime;							//シーンの時間
	public GameObject pointer;							//ポインター
	/// <summary>
	/// Both text arrays are read at 0 to 8; GlobalParam.langage 0 picks Japanese, any other value
	/// English.
	/// </summary>
	public string[] textJp;								//日本語
	public string[] textEn;								//英語
	bool clickFlg = false;								//クリックフラグ
	int seanNum = 0;									//シーンの番号
	/// <summary>
	/// A tap sets this to the next line; 0 means nothing is pending, since a tap never yields 0.
	/// </summary>
	int nextNum = 0;									//次の番号
	int NowNum = 0;										//今の番号
	float seanAddTime = 0;							//時間を数える変数
	public GameObject missionWindow;					//ミッションウインドウ
	public GameObject demonSprite;						//デモンのスプライト
	/// <summary>
	/// Shown with the demon when line 3 appears, and hidden again once line 3's delay has passed.
	/// </summary>
	public GameObject thanderSprite;					//サンダーのスプライト

	//初期設定
	void Start () 
	{
		//日本語
		if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
		{
			//プリントする
			text.text = textJp [nextNum];
		}
		//英語
		else
		{
			//プリントする
			text.text = textEn [nextNum];
		}
	}
	
	//更新
	void Update ()
	{
		//マウスが押されたら
		if (Input.GetMouseButton (0) && clickFlg)
		{
			//クリックする
			Click ();
		}

		// Input is checked first, so the line a tap asks for is shown in the same frame. Holding
		// the button advances again each time a delay ends.
		if (nextNum == 0)
		{
			//時間を増やす
			seanAddTime += Time.deltaTime;

			//クリックフラグがオフ
			if (!clickFlg)
			{
				//場所によって分ける
				switch (NowNum)
				{
					//最初の場所
				case 0:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;
					
					//二つ目
				case 1:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;
				
					//三つ目
				case 2:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;

					//四つ目
				case 3:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//サンダーを非表示
						thanderSprite.SetActive(false);
						//ポインター
						pointer.SetActive (true);
					}
					break;

					//五つ目
				case 4:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;

					//六つ目
				case 5:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;

					//七つ目
				case 6:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;

					//八つ目
				case 7:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;

					//九つ目
				case 8:
					//シーンの時間を超えたら
					if (seanAddTime > seanTime [NowNum])
					{
						//クリックフラグをオン
						clickFlg = true;
						//ポインター
						pointer.SetActive (true);
					}
					break;
				}
			}
		}
		else
		{
			//場所によって分ける
			switch (nextNum)
			{
				//二番目
			case 1:
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//三番目
			case 2:
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//四番目
			case 3:
				//サンダーを表示
				thanderSprite.SetActive (true);
				//デモンを表示
				demonSprite.SetActive (true);
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//五番目
			case 4:
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//六番目
			case 5:
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//七番目
			case 6:
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//八番目
			case 7:
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//九番目
			case 8:
				//日本語だったら
				if (GlobalParam.langage == (int)GlobalParam.Language.JAPAN) 
				{
					//プリントする
					text.text = textJp [nextNum];
				}
				//英語だったら
				else
				{
					//プリントする
					text.text = textEn [nextNum];
				}
				break;

				//バトルを始める
			case 9:
				// The progress flag is written to disk before the mission starts.
				StartBattle ();
				break;
			}
			// After the battle starts NowNum stays 9, which no timer case matches, so no later tap
			// is accepted and StartBattle runs only once.
			NowNum = nextNum;
			nextNum = 0;
		}
	}

	//クリック
	void Click ()
	{
		//クリックフラグがオン
		if (clickFlg)
		{
			// Resetting the timer makes the next line's delay count from the tap.
			nextNum = NowNum + 1;
			clickFlg = false;
			pointer.SetActive (false);
			seanAddTime = 0;
		}
	}

	//バトルスタート
	void StartBattle ()
	{
		//文字列をを保存する
		PlayerPrefs.SetString ("FinalBattle", "true");
		//データをセーブ
		PlayerPrefs.Save ();
		//ミッションを開始する
		missionWindow.GetComponent<MissionWindow> ().StartMisson ();
	}
}
