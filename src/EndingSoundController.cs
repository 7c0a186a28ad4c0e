/*
 * Controls sound: the AudioSource on this object plays short effects, while the main camera's
 * AudioSource carries the background music. On start, the saved "Sound" preference decides whether
 * both sources are muted. SoundSwich flips GlobalParam.audioFlg together with that preference, so
 * other scripts can read the flag. BGMController either fades the music out over later frames in
 * Update or restores it at full volume, and BGMPlayer only plays or stops it.
 */
using UnityEngine;

public class EndingSoundController : MonoBehaviour {

		public AudioClip[] audioSoce;
		public GameObject mainCamera;
		private UISprite splite;

		private AudioListener lisner;		//メインカメラにあるリスナを格納
		private AudioSource mainCameraAudio;
		private AudioSource audio;
		private bool bgmChangeFlg;
		private float fadeSpeed = 1;

		// Use this for initialization
		void Start () {
	
				lisner = mainCamera.GetComponent<AudioListener>();
				mainCameraAudio = mainCamera.GetComponent<AudioSource>();
				audio = this.gameObject.GetComponent<AudioSource>();
		
				if(PlayerPrefs.HasKey("Sound"))
				{
						if(PlayerPrefs.GetString("Sound") == "On")
						{
								GlobalParam.audioFlg = true;
								audio.mute = false;
								mainCameraAudio.mute = false;
						}
						else
						{
								GlobalParam.audioFlg = false;
								audio.mute = true;
								mainCameraAudio.mute = true;
								lisner.enabled = false;
						}
				}
				else
				{
						// A missing key counts as sound on and is written as "On", so later
						// launches take the first branch.
						PlayerPrefs.SetString("Sound","On");
						GlobalParam.audioFlg = true;
						audio.mute = false;
						mainCameraAudio.mute = false;
						lisner.enabled = true;
				}
		}
		
		// Update is called once per frame
		void Update () {
	
				if(bgmChangeFlg)
				{
						// With fadeSpeed 1 the volume drops by about 1/60 per frame at 60 fps, so
						// a full fade takes about one second; the flag clears once the volume
						// reaches 0.
						float delta = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
						mainCameraAudio.volume -= delta;
						if(mainCameraAudio.volume <= 0)
						{
								bgmChangeFlg = false;
						}
				}
		}
		
		public void SoundSwich()
		{
				if(GlobalParam.audioFlg)
				{
						GlobalParam.audioFlg = false;
						audio.mute = true;
						mainCameraAudio.mute = true;
						lisner.enabled = false;
						PlayerPrefs.SetString("Sound","Off");
				}
				else
				{
						GlobalParam.audioFlg = true;
						audio.mute = false;
						mainCameraAudio.mute = false;
						lisner.enabled = true;
						PlayerPrefs.SetString("Sound","On");
				}
		}
		
		public void SoundPlay(int audioNum)
		{
				if(GlobalParam.audioFlg)
				{
						// audioNum indexes audioSoce directly and must be within its length.
						audio.PlayOneShot(audioSoce[audioNum]);
				}
		}

		public void BGMController(bool swich)
		{
				if(swich)
				{
						bgmChangeFlg = false;
						mainCameraAudio.volume = 1;
						mainCameraAudio.Play();
				}
				else
				{
						bgmChangeFlg = true;
				}
		}

		public void BGMPlayer(bool swich)
		{
			if(swich)
			{
				mainCameraAudio.Play();
			}
			else
			{
				mainCameraAudio.Stop();
			}
		}
}
