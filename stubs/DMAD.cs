// Stand-in for DMAD, the studio's ad manager: no ad network here, so no ad is ever shown; events go on to
// Firebase Analytics, and the rate-us and more-fun buttons get the store's and the studio's page. Not DMAD's code.
using Firebase.Analytics;

public class DMAD
{
	public static readonly DMAD Instance = new DMAD();

	public void LogEvent(string name) => FirebaseAnalytics.LogEvent(name);

	public bool ShowInterstitial(string placement) => false;

	public string ShowRateUs() => "https://play.google.com/store/apps/details?id=com.samplestudio.doctor";

	public string ShowMoreFun() => "https://play.google.com/store/apps/developer?id=samplestudio";

	// The rate-us pop-up shows on every third start.
	public int getRateUsFrequency() => 3;
}
