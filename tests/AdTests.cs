/*
 * Checks the ads by the lines they print: the menu banner's load, show, hide and destroy after
 * MenuManager.enterGame and its frames, the interstitial's reload and show in the grid scene, and
 * a purchase wrapper reaching a .NET class through AndroidJavaObject.
 */
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests
{
	[Fact]
	public void TheBannerShowsAtTheBottomHidesShowsAndGoesWithItsScene()
	{
		Play.Open("Menu");
		Program.Tap("AdManager.Hide");
		Program.Tap("AdManager.Show");
		Program.Tap("MenuManager.enterGame");
		Assert.Equal(new[] { "Banner loaded", "Banner shown at Bottom", "Banner hidden", "Banner shown at Bottom", "Banner destroyed" }, Play.Printed("Banner"));
	}

	[Fact]
	public void TheInterstitialLoadsAtStartReplacingAnEarlierOneAndShowsOnGoster()
	{
		Play.Open("Scenes/Grid");
		// Start already ran in the first frame, so this second run is why a destroy and a second
		// load are expected.
		GameObject.Find("Interstitial").SendMessage("Start");
		Program.Tap("ReklamInterstitial.Goster");
		Assert.Equal(new[] { "Interstitial loaded", "Interstitial destroyed", "Interstitial loaded", "Interstitial shown" }, Play.Printed("Interstitial"));
	}

	/// <summary>
	/// Nested, so its full name is "AdTests+JavaPurchase", the form Assembly.GetType resolves; the
	/// static field shows what the wrapper passed on, 2 for Succeeded.
	/// </summary>
	public class JavaPurchase
	{
		public static int recorded;
		public string getProductId() => "coins";
		public void recordResolution(int resolution) => recorded = resolution;
	}

	[Fact]
	public void ThePurchaseWrapperForwardsToTheJavaObject()
	{
		ICustomInAppPurchase purchase = new CustomInAppPurchase(new AndroidJavaObject(typeof(JavaPurchase).FullName));
		Assert.Equal("coins", purchase.ProductId);
		purchase.RecordResolution(PurchaseResolutionType.Succeeded);
		Assert.Equal((int)PurchaseResolutionType.Succeeded, JavaPurchase.recorded);
	}
}
