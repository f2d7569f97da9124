/*
 * Shows a smart-size banner ad docked to the bottom of the screen from Start, lets other code hide
 * or show it, and destroys it along with this object.
 */
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {
    private BannerView bannerView;

    // Use this for initialization
    void Start () {
        bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().
            AddTestDevice("SIMULATOR").
            AddTestDevice("YOUR_TEST_DEVICE_ID_1").
			AddTestDevice("YOUR_TEST_DEVICE_ID_2").
			Build();
        bannerView.LoadAd(request);
        bannerView.Show();
	}

    void OnDestroy()
    {
        // Releases the native banner view when this object goes away.
        bannerView.Destroy();
    }

    public void Hide()
    {
        bannerView.Hide();
    }
    public void Show()
    {
        bannerView.Show();
    }
}
