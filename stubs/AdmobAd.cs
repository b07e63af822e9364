// Stand-in for the ad service: it shows no ads and reaches no network, it only prints what was asked.
using System;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd()
	{
		Console.WriteLine("AdmobAd: interstitial ad requested");
	}
}
