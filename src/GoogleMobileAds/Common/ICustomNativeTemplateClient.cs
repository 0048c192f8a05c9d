/*
 * Interface for reading a custom native template ad's assets by key and its template ID, and for
 * reporting clicks and impressions on that ad.
 */
using System.Collections.Generic;


namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents a Custom native template client.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
