// Stand-ins for the two ad SDKs' components (AdMob and nend): they record and print what they are
// asked to show or hide, and show nothing.
using System.Collections.Generic;
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
	public static List<string> log = new List<string>();
	void Record(string what) { log.Add(what); Host.Say("AdMob " + what); }

	public void ShowBanner() { Record("ShowBanner"); }
	public void HideBanner() { Record("HideBanner"); }
	public void ShowInterStatiolBanner() { Record("ShowInterStatiolBanner"); }
}

public class NendAdBanner : MonoBehaviour
{
	public static List<string> log = new List<string>();
	void Record(string what) { log.Add(what); Host.Say("nend " + what); }

	public void Show() { Record("Show"); }
	public void Hide() { Record("Hide"); }
	public void NendInterSticialShow() { Record("NendInterSticialShow"); }
}

public class NendAdInterstitial : MonoBehaviour
{
	public void Load(string apiKey, string spotId) { NendAdBanner.log.Add("Load " + spotId); Host.Say("nend interstitial Load " + spotId); }
}
