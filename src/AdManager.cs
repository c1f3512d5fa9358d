using UnityEngine;

/// <summary>
/// Shows the full-screen ads between scenes through the ad SDK.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static void Ads()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
    }

    public static void VideoAds()
    {
        ConsoliAds.Instance.ShowVideo(0);
    }
}
