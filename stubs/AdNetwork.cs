// Stand-in for the ad network's SDK: there is no ad server here. An interstitial is logged; a rewarded
// video is logged and reported finished.
using UnityEngine;

public static class AdNetwork
{
    public static void ShowInterstitial(string placement) => Debug.Log("Ad network: interstitial on " + placement);

    public static void ShowRewardedVideo(System.Action onFinished)
    {
        Debug.Log("Ad network: rewarded video");
        onFinished();
    }
}
