using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface defines the basic functionality of a native express ad.
    public interface INativeExpressAdClient
    {
        // Raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an native express ad, centered horizontally at the top or bottom
        // of the screen depending on the specified position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
                                       AdPosition position);

        // Creates an native express ad, centered horizontally and at the specified
        // coordinates.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
                                       int x, int y);

        // Loads an ad for the native express ad.
        void LoadAd(AdRequest request);

        // Shows the native express ad.
        void ShowNativeExpressAdView();

        // Hides the native express ad.
        void HideNativeExpressAdView();

        // Destroys the native express ad.
        void DestroyNativeExpressAdView();
    }
}
