// Stand-in for the maker's ad SDK: it shows no ad and records each request in Asked
// ("Banner", "HideBanner", "Interstitial:<name>", "CrossPromotion:<name>", "RewardBasedVideo").
using System.Collections.Generic;

public class RALNELOR
{
	static RALNELOR instance;

	public static RALNELOR Instance
	{
		get
		{
			if (instance == null)
				instance = new RALNELOR();
			return instance;
		}
	}

	public readonly List<string> Asked = new List<string>();

	public void ShowBanner() { Asked.Add("Banner"); }
	public void HideBanner() { Asked.Add("HideBanner"); }
	public void ShowInterstitial(string name) { Asked.Add("Interstitial:" + name); }
	public void ShowCrossPromotion(string name) { Asked.Add("CrossPromotion:" + name); }
	public void ShowRewardBasedVideo() { Asked.Add("RewardBasedVideo"); }
}
