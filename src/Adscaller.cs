/*
 * Reads the purchase flag and banner ID from ReaderXMLController.instance and the interstitial
 * state from FBEventHandler.instance, so both singletons must exist before either method runs; the
 * banner is shown only from its own load callback, after LoadAd succeeds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AudienceNetwork;

/// <summary>
/// Persistent ads object: loads the banner, and on level selection shows the loaded interstitial or
/// else the full-screen house ad.
/// </summary>
public class Adscaller : MonoBehaviour
{
    public static Adscaller instance = null;
    private AdView adView;

    void Awake()
    {
        instance = this;
        // Each Awake overwrites the static instance, so a second Adscaller would replace the first
        // as the one other scripts reach.
        DontDestroyOnLoad(instance);
    }

    public void request_smartbanner()
    {
        if (ReaderXMLController.instance.Ads_Purchase)
        {
            return;
        }

        // A repeated request disposes the earlier banner first, so it is replaced rather than
        // joined by another.
        if (adView != null)
        {
            adView.Dispose();
        }
        adView = new AdView(ReaderXMLController.instance.FB_BannerId, AdSize.BANNER_HEIGHT_50);
        adView.Register(gameObject);

        adView.AdViewDidLoad = delegate () {
            Debug.Log("Banner ad fb loaded.");
            adView.Show(AdPosition.BOTTOM);
        };
        adView.AdViewDidFailWithError = delegate (string error) {
            Debug.Log("Banner ad fb failed to load with error: " + error);
        };

        adView.LoadAd();
    }

    public void on_levelselection()
    {
        if (FBEventHandler.instance.is_Available_Interest)
        {
            FBEventHandler.instance.ShowInterstitial();
        }
        else
        {
            // Additive keeps the current scene loaded beside the house-ad scene.
            SceneManager.LoadScene("FullScrenInstertitial", LoadSceneMode.Additive);
        }
    }
}
