using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface defines the basic functionality of an AdLoader. An AdLoader
    // is responsible for loading native ads.
    public interface IAdLoaderClient
    {
        // The event that the AdLoader uses to notify when a native ad could not
        // be loaded.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // The event that the AdLoader uses to notify when a custom native ad was
        // loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }
}
