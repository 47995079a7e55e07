using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // This interface is required for all classes wishing to implement
    // CustomNativeTemplateAds.
    public interface ICustomNativeTemplateClient
    {
        // Retrieves the CustomTemplateId associated with the CustomNativeTemplateAd.
        string GetTemplateId();

        // Retrieves an image byte array for an image asset.
        byte[] GetImageByteArray(string key);

        // Fetches a list of all available asset names.
        List<string> GetAvailableAssetNames();

        // Fetches a text asset based on its name key.
        string GetText(string key);

        // Triggers a click.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
