// A plain stand-in for the Google Mobile Ads SDK's interstitial ad, not the SDK: an ad loads at
// once, a shown ad is used up, and each load and show writes one line.
using System;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		bool loaded;

		public void LoadAd()
		{
			loaded = true;
			Console.WriteLine("ad: interstitial loaded");
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			loaded = false;
			Console.WriteLine("ad: interstitial shown");
		}
	}
}
