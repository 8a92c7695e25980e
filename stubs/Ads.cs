// Stand-in for the ad service (AdsManager with GoogleMobileAds' BannerView): shows no ads, writes a
// line for each banner shown or hidden and each interstitial, and counts the interstitials.
using System;
using GoogleMobileAds.Api;

public class AdsManager
{
	public static BannerView bannerView = new BannerView();
	public static int interstitials;

	public static void ShowBanner()
	{
		bannerView.Show();
	}

	public static void ShowAdmobInterstitial()
	{
		interstitials++;
		Console.WriteLine("Ad: interstitial");
	}
}

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public bool shown;

		public void Show()
		{
			shown = true;
			Console.WriteLine("Ad: banner shown");
		}

		public void Hide()
		{
			shown = false;
			Console.WriteLine("Ad: banner hidden");
		}
	}
}
