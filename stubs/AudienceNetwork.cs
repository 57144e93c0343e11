// Stand-in for the Facebook Audience Network SDK, an ad service that cannot run here: an ad loads
// when its placement ID is not empty and fails otherwise; showing it prints the placement ID.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public enum AdPosition { BOTTOM }

    public class Ad
    {
        readonly string placementId;

        public Ad(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject) { }

        public void Dispose() { }

        /// <summary>
        /// Here the callbacks run at once, inside LoadAd, whereas the real SDK loads over the
        /// network and calls back later.
        /// </summary>
        protected void Load(Action didLoad, Action<string> didFailWithError)
        {
            if (string.IsNullOrEmpty(placementId))
            {
                didFailWithError("no placement ID");
            }
            else
            {
                didLoad();
            }
        }

        protected void Shown(Action willLogImpression)
        {
            Debug.Log("Audience Network shows " + placementId);
            willLogImpression?.Invoke();
        }
    }

    public class InterstitialAd : Ad
    {
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) : base(placementId) { }

        public void LoadAd() => Load(InterstitialAdDidLoad, InterstitialAdDidFailWithError);

        public void Show() => Shown(InterstitialAdWillLogImpression);
    }

    public class RewardedVideoAd : Ad
    {
        public Action RewardedVideoAdDidLoad, RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick;
        public Action<string> RewardedVideoAdDidFailWithError;

        public RewardedVideoAd(string placementId) : base(placementId) { }

        public void LoadAd() => Load(RewardedVideoAdDidLoad, RewardedVideoAdDidFailWithError);

        public void Show() => Shown(RewardedVideoAdWillLogImpression);
    }

    public class AdView : Ad
    {
        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;

        public AdView(string placementId, AdSize size) : base(placementId) { }

        public void LoadAd() => Load(AdViewDidLoad, AdViewDidFailWithError);

        public void Show(AdPosition position) => Shown(null);
    }
}
