using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Defines an interface for custom native template ad clients.
    public interface ICustomNativeTemplateClient
    {
        // Gets the ID of the template used to create this ad.
        string GetTemplateId();

        // Gets the byte[] for the image corresponding to the passed asset key.
        byte[] GetImageByteArray(string key);

        // Gets the list of available asset keys for images and strings.
        List<string> GetAvailableAssetNames();

        // Gets the string asset corresponding to the passed asset key.
        string GetText(string key);

        // Instructs the underlying ad object to record a template click. Takes a string parameter that corresponds
        // to the asset that was clicked.
        void PerformClick(string assetName);

        // Records an impression for this template.
        void RecordImpression();
    }
}
