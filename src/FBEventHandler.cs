/*
 * Loads and shows Audience Network interstitial and rewarded video ads, and keeps flags that other
 * code can read to see whether an ad is ready. Start resets every flag. Unless ads were bought, it
 * starts loading an interstitial on Android only. A failed interstitial load retries with the
 * second placement id and then the third, because firstIDcheck and secondIDcheck pick the id in
 * get_fbid. After each show, the handler clears the ready flag and loads a new ad, so one ad can
 * be shown per successful load.
 */
using UnityEngine;
using AudienceNetwork;


public class FBEventHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by other scripts. It holds whichever instance ran Awake last.
    /// </summary>
    public static FBEventHandler instance = null;
    private InterstitialAd interstitialAd;
    private RewardedVideoAd rewardedVideoAd;
    

    //AD STATUS
    public bool is_Available_Interest { get; set; }
    public bool is_Available_RewardVideo { get; set; }
    public bool is_Complete_Video { get; set; }
    public int count_VideoAttempt { get; set; }

    /// <summary>
    /// Retry flags for the interstitial id chain. Both false means the first id, firstIDcheck alone
    /// means the second, and both true means the third.
    /// </summary>
    public bool firstIDcheck { get; set; }
    public bool secondIDcheck { get; set; }


    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }

    void Start()
    {
        is_Available_Interest = false;
        is_Available_RewardVideo = false;
        is_Complete_Video = false;
        count_VideoAttempt = 0;


        // When ads were bought, nothing is preloaded, so ShowInterstitial does nothing because
        // is_Available_Interest stays false.
        if (ReaderXMLController.instance.Ads_Purchase)
        {
            return;
        }
        else
        {
            //interstitial ad
            if (Application.platform == RuntimePlatform.Android)
            {
                LoadInterstitial();
            }
        }
            
    }

    //interstial
    public void LoadInterstitial()
    {
        interstitialAd = new InterstitialAd(get_fbid());
        interstitialAd.Register(gameObject);

        // A successful load clears both retry flags, so the next load starts again from the first
        // id.
        interstitialAd.InterstitialAdDidLoad = delegate () {
            Debug.Log("Interstitial ad fb loaded.");
            is_Available_Interest = true;
            firstIDcheck = false;
            secondIDcheck = false;
        };

        interstitialAd.InterstitialAdDidFailWithError = delegate (string error) {
            Debug.Log("Interstitial ad fb failed to load with error: " + error);
            is_Available_Interest = false;

            // Order matters: the flag is set before LoadInterstitial runs so that get_fbid returns
            // the next id. After the third id fails, both flags are true and retrying stops.
            if (!firstIDcheck)
            {
                firstIDcheck = true;
                LoadInterstitial();
            }
            else if (!secondIDcheck)
            {
                secondIDcheck = true;
                LoadInterstitial();
            }
            
        };

        interstitialAd.InterstitialAdWillLogImpression = delegate () {
            Debug.Log("Interstitial ad fb logged impression.");
        };

        interstitialAd.InterstitialAdDidClick = delegate () {
            Debug.Log("Interstitial ad fb clicked.");
        };

        interstitialAd.LoadAd();
    }

    /// <summary>
    /// Picks the placement id from the retry flags. For example, after one failure only
    /// firstIDcheck is true, so FB_2InterId is returned.
    /// </summary>
    private string get_fbid()
    {
        if (!firstIDcheck)
        {
            return ReaderXMLController.instance.FB_InterId;
        }
        else if (!secondIDcheck)
        {
            return ReaderXMLController.instance.FB_2InterId;
        }
        else
        {
            return ReaderXMLController.instance.FB_3InterId;
        }
    }
    
    public void ShowInterstitial()
    {
        // Only shows an ad that reported loaded. The flag is cleared before reloading so a second
        // call can't show the same ad.
        if (is_Available_Interest)
        {
            interstitialAd.Show();
            is_Available_Interest = false;
            LoadInterstitial();
        }
    }

    void OnDestroy()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }

        Debug.Log("InterstitialAdTest was destroyed!");
    }


    //RewardVideo
    public void LoadRewardedVideo()
    {
        // The rewarded placement id comes from PlayerPrefs, not from ReaderXMLController. This ad
        // is only loaded when LoadRewardedVideo is called from outside; Start does not load it.
        rewardedVideoAd = new RewardedVideoAd(PlayerPrefs.GetString("FBVideo_ID"));
        rewardedVideoAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        rewardedVideoAd.RewardedVideoAdDidLoad = delegate () {
            Debug.Log("RewardedVideo ad loaded.");
            is_Available_RewardVideo = true;
        };
        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error) {
            Debug.Log("RewardedVideo ad failed to load with error: " + error);
            is_Available_RewardVideo = false;
        };
        rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate () {
            Debug.Log("RewardedVideo ad logged impression.");
        };
        rewardedVideoAd.RewardedVideoAdDidClick = delegate () {
            Debug.Log("RewardedVideo ad clicked.");
        };

        
        rewardedVideoAd.LoadAd();
    }

    /// <summary>
    /// Shows the ad only when ready, then clears the flag and queues the next load.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (is_Available_RewardVideo)
        {
            rewardedVideoAd.Show();
            is_Available_RewardVideo = false;
            LoadRewardedVideo();
        }
    }


}
