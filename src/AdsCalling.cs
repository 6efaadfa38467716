using UnityEngine;

/// <summary>
/// Lazy singleton, created on first use and not thread safe.
/// </summary>
public class AdsCalling {

	private AdsCalling(){

	}

	private static AdsCalling instance;

	public static AdsCalling Instance{
		get {
			if (instance == null) {
				instance = new AdsCalling ();

			}
			return instance;
		}
	}

	public void ShowBanner(){
		RALNELOR.Instance.ShowBanner ();
	}

	public void HideBanner(){
		RALNELOR.Instance.HideBanner ();
	}

	/// <summary>
	/// Each method forwards to RALNELOR, passing a fixed placement name where one is needed.
	/// </summary>
	public void ShowInterstitial(){
		RALNELOR.Instance.ShowInterstitial ("Interstitial");	
	}	

	public void ShowCrossPromotion(){
		RALNELOR.Instance.ShowCrossPromotion ("CP");
	}	

	public void ShowRewardBasedVideo(){
		RALNELOR.Instance.ShowRewardBasedVideo ();
	}	


}
