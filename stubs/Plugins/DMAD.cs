// Stand-in for the maker's cross-promotion SDK: it shows nothing, records whether the custom
// "more fun" panel is asked for, and gives the store pages' URLs.
public class DMAD
{
	static DMAD instance;

	public static DMAD Instance
	{
		get
		{
			if (instance == null)
				instance = new DMAD();
			return instance;
		}
	}

	const string RateUsURL = "market://details?id=com.example.surgery";
	const string MoreFunURL = "market://search?q=pub:Example";

	public bool CustomMoreFunShown { get; private set; }

	public void ShowCustomMoreFun() { CustomMoreFunShown = true; }
	public void HideCustomMoreFun() { CustomMoreFunShown = false; }
	public string ShowRateUs() { return RateUsURL; }
	public string ShowMoreFun() { return MoreFunURL; }
}
