/*
 * Loads an interstitial ad when the scene starts and shows it on request, but only once loading
 * has finished.
 */
using System.Collections;
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ReklamInterstitial : MonoBehaviour {
    private InterstitialAd reklamObjesi;
	public int showCount = 5;
    
    // Use this for initialization
    void Start ()
    {
        // Destroys any earlier interstitial before a new one is created.
        if (reklamObjesi != null)
        {
            reklamObjesi.Destroy();
        }

        reklamObjesi = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");

        AdRequest request = new AdRequest.Builder().
            AddTestDevice("SIMULATOR").
            AddTestDevice("YOUR_TEST_DEVICE_ID_1").
			AddTestDevice("YOUR_TEST_DEVICE_ID_2").
			Build();

        reklamObjesi.LoadAd(request);
	}

    void OnDestroy()
    {
        // Releases the native interstitial so it does not outlive this object.
        reklamObjesi.Destroy();
    }

    IEnumerator ReklamiGoster()
    {
        // Waits one frame per pass until the ad finishes loading, then shows it.
        while (!reklamObjesi.IsLoaded())
        {
            yield return null;
        }

        reklamObjesi.Show();
        
    }

    public void Goster()
    {
        // Does nothing if the ad has not loaded yet, unlike ReklamiGoster, which waits.
        if (reklamObjesi.IsLoaded())
        {
            reklamObjesi.Show();
        }
    }
}
