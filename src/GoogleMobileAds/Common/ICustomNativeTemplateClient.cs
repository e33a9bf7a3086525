/*
 * Platform contract for a loaded custom native template ad: it exposes the template id, asset
 * names, and text or image bytes looked up by key, and reports clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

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
