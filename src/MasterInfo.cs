using UnityEngine;

/// <summary>
/// A master's info panel; it shakes when the master takes damage.
/// </summary>
public class MasterInfo : MonoBehaviour {
	bool shake_is_active;	// 震動中かどうかのフラグ
	float shakeTime;		// 震動中のカウンター
	float angle;			// 角度
	Vector3 defoltPos;

	void Start () {
		defoltPos = transform.position;
	}

	public void ShakeStart(){
		shake_is_active = true;
	}

	void Update () {
		if(shake_is_active)
		{
			shakeTime += Time.deltaTime;
			angle ++;
			transform.position = new Vector3(defoltPos.x + Mathf.Cos(angle) * 0.01f, defoltPos.y, defoltPos.z);
			//振動終了
			if(shakeTime > 0.2f)
			{
				shake_is_active = false;
				shakeTime = 0f;
				transform.position = defoltPos;
			}
		}
	}
}
