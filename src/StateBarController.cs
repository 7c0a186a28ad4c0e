/*
 * Shows level, experience, life, highest floor and stamina hearts, and refills stamina over real
 * time. The last refill point is kept in oldTime and in the "staminaTime" preference as DateTime
 * ticks, so the countdown continues across restarts. The static labels are filled once, on the
 * first Update.
 */
using UnityEngine;
using System;

public class StateBarController : MonoBehaviour {
	
	public UILabel staminaLabel;		//スタミナ回復までの残り時間
	public UILabel lv;
	public UILabel exp;
	public UILabel life;
	public UILabel maxFloor;
	public GameObject[] hartObj;
	public Color activecolor;			//アクティブ状態のスタミナの色
	public Color nonActiveColor;		//非アクティブ状態のスタミナの色
	public int healTime;				//スタミナの回復時間（秒単位）
	
	private float checkTime = 5.0f;		//データを保存する間隔（秒）
	private float checkAddTime;			//前回保存からの経過時間
	private bool endShow;				//変化しない情報の格納が完了したかどうかのフラグ
	private long oldTime;			//前回記録した時刻
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("staminaTime"))		//前回記録した時刻が存在していたら
		{
			string str = PlayerPrefs.GetString("staminaTime");
			oldTime = Convert.ToInt64(str);
		}
		else
		{
			oldTime = System.DateTime.Now.Ticks;		//oldTimeの初期投入（初回起動時）
			PlayerPrefs.SetString("staminaTime",oldTime.ToString());
		}
	}
	
	// Update is called once per frame
	void Update () {
		checkAddTime += Time.deltaTime;
		if(checkAddTime > checkTime)
		{
			TimeSave();
			checkAddTime = 0.0f;
		}
		ShowHealTime();	//残り時間の表示
		if(endShow == false)
		{
			lv.text = "Level " + GlobalParam.PlayerLevel;	
			if(GlobalParam.PlayerStats[GlobalParam.PlayerLevel,2] > 0)
			{
				exp.text = "EXP " + GlobalParam.PlayerExp + " / " + GlobalParam.PlayerStats[GlobalParam.PlayerLevel,2];
			}
			else
			{
				exp.text = "EXP  MAX";
			}
			life.text = "LIFE " + GlobalParam.PlayerStats[GlobalParam.PlayerLevel,0];
			// The integer division happens before the float conversion: mission 7 gives 7 / 3 = 2
			// and shows F3.
			float stageNum = PlayerPrefs.GetInt("CarrentMisson") / 3;
			maxFloor.text = "F"+((int)stageNum + 1);
			ShowStamina();
			endShow = true;
		}
	}
	
	void TimeSave()
	{
		PlayerPrefs.Save();
	}

    /// <summary>
    /// 前回記録した時刻からの経過時間を元に、スタミナ回復までの残り時間を表示する
    /// </summary>
	void ShowHealTime ()
	{
		//残り時間 = 回復時間 ー （現在の時刻 ー 前回記録した時間）を秒に換算
		long trueTime = healTime - ((System.DateTime.Now.Ticks - oldTime)/10000000);	//時間を秒単位に変換
		// Ticks are 100 ns, so dividing by 10000000 gives whole seconds. With healTime 600 and 150
		// s elapsed, trueTime is 450 and the label shows 07:30, since only format slots 1 and 2
		// are used.
		float h = Mathf.Floor((trueTime / 3600f));
		float m = Mathf.Floor(((trueTime - (h * 3600))/ 60));
		float s = Mathf.Floor(trueTime % 60);
		staminaLabel.text = string.Format("{1:00}:{2:00}", h,m,s,(trueTime % 1) *100);
		
		//残り時間が0を下回ったらスタミナを回復する
		if(trueTime <0)
		{
			// Each pass adds one healTime period and one stamina, capped at 6, until the remainder
			// is no longer negative. With healTime 600 and 1500 s elapsed, trueTime goes -900,
			// -300, 300, which gives 2 stamina.
			for(int i=0; i<hartObj.Length; i++)
			{
				trueTime += healTime;
				GlobalParam.PlayerStamina++;		//スタミナを1加算する
				if(GlobalParam.PlayerStamina > 6)	//スタミナ値の上限調整
				{
					GlobalParam.PlayerStamina = 6;
				}
				if(trueTime >= 0)
					break;	//ループを抜ける
			}
			if(trueTime < 0)
				trueTime %= healTime;
			
			// oldTime is moved back so that the countdown resumes from the leftover time: in the
			// example above, this is now minus 300 s, which makes trueTime 300 again.
			oldTime = (System.DateTime.Now.Ticks) + (trueTime*10000000 - healTime*10000000L);
			PlayerPrefs.SetString("staminaTime",oldTime.ToString());
			PlayerPrefs.SetInt("PlayerStamina",GlobalParam.PlayerStamina);
			PlayerPrefs.Save();
			ShowStamina();
		}
	}
	
	/// <summary>
	/// ハートの見た目で、現在のスタミナの状態を見せる
	/// </summary>
	void ShowStamina()
	{
		for(int i=0;i<hartObj.Length;i++)
		{
			 if(GlobalParam.PlayerStamina >= i+1)
			{
				hartObj[i].GetComponent<UISprite>().color = activecolor;
			}
			else
			{
				hartObj[i].GetComponent<UISprite>().color = nonActiveColor;
			}
		}
	}
	
	void DellHart()
	{
		int hartNum = GlobalParam.PlayerStamina - 1;
		Debug.Log(GlobalParam.PlayerStamina);
		// Both this method and SetHartNonActive compute the index from PlayerStamina, so if
		// stamina changes during the 1.2 s wait, a different heart is greyed.
		hartObj[hartNum].GetComponent<TweenAlpha>().enabled = true;
		Invoke("SetHartNonActive",1.2f);
	}
	
	/// <summary>
	/// Called by name through Invoke from DellHart, after the fade. Stamina must be 1 or more
	/// here and in DellHart.
	/// </summary>
	void SetHartNonActive()
	{
		int hartNum = GlobalParam.PlayerStamina - 1;
		hartObj[hartNum].GetComponent<UISprite>().color = nonActiveColor;
	}
}
