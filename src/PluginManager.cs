using UnityEngine;

/// <summary>
/// The bridge to the phone's ad network, store and message box. Those are not on this machine, so
/// here it is a plain stand-in for them: each call writes what it would show to the log. The menu
/// scene creates it, and it is kept across scene loads.
/// </summary>
public class PluginManager : MonoBehaviour
{
	public static PluginManager manager;
	[HideInInspector]public bool level10PosRecorded;
	[HideInInspector]public Vector3 level10HarrierPos;
	[HideInInspector]public Quaternion level10HarrierRot;

	bool bannerLoaded;

	void Awake ()
	{
		if (manager != null && manager != this) {
			Destroy (gameObject);
			return;
		}
		manager = this;
		DontDestroyOnLoad (gameObject);
	}

	public void ShowInterstitialAd (bool levelCleared)
	{
		Debug.Log ("Ad network: interstitial ad" + (levelCleared ? "" : " after a crash"));
	}

	/// <summary>
	/// The first request loads the banner, and the network answers with BannerAdLoaded.
	/// </summary>
	public void ToggleBannerAd (bool show)
	{
		if (!bannerLoaded) {
			bannerLoaded = true;
			Debug.Log ("Ad network: banner loaded");
			GameManager.manager.gameObject.SendMessage ("BannerAdLoaded");
		} else {
			Debug.Log ("Ad network: banner " + (show ? "shown" : "hidden"));
		}
	}

	public void ShowRateUsPopup ()
	{
		Debug.Log ("Store: rate-us popup");
	}

	public void ShowMessage (string title, string message, string button)
	{
		Debug.Log ("Message box: " + title + ": " + message + " [" + button + "]");
	}
}
