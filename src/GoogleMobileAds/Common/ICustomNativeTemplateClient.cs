using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // This interface defines the basic functionality of a custom native
    // template ad.
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID for the native custom template ad.
        string GetTemplateId();

        // Returns the Image Asset from the provided asset name.
        byte[] GetImageByteArray(string key);

        // Returns the list of available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the text asset associated with the specified key.
        string GetText(string key);

        // Notifies the native custom template ad that the click action
        // that the ad represents has been applied.
        void PerformClick(string assetName);

        // Records an impression on the underlying ad network.
        void RecordImpression();
    }
}
