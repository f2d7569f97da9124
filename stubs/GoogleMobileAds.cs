// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): there is no ad network here, so a load
// completes at once and what a phone would show is printed.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) => this.position = position;

		public void LoadAd(AdRequest request) => Console.WriteLine("Banner loaded");
		public void Show() => Console.WriteLine("Banner shown at " + position);
		public void Hide() => Console.WriteLine("Banner hidden");
		public void Destroy() => Console.WriteLine("Banner destroyed");
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("Interstitial loaded");
		}

		public bool IsLoaded() => loaded;
		public void Show() => Console.WriteLine("Interstitial shown");
		public void Destroy() => Console.WriteLine("Interstitial destroyed");
	}

	public enum PurchaseResolutionType { Canceled, Failed, Succeeded }

	public interface ICustomInAppPurchase
	{
		string ProductId { get; }
		void RecordResolution(PurchaseResolutionType resolution);
	}
}
