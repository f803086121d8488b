// Stand-in for the ad network's component (no network, no ads shown): it keeps the banner and
// interstitial state and logs each call.
using UnityEngine;

public class NJAdScript : MonoBehaviour
{
    public bool BannerShown;
    public bool InterstitialLoaded;

    public virtual void RequestSmartBanner() { BannerShown = true; Debug.Log("Ad: banner requested"); }
    public virtual void DestroySmartBanner() { if (BannerShown) Debug.Log("Ad: banner closed"); BannerShown = false; }
    public virtual void RequestInterstitialLoad() { InterstitialLoaded = true; Debug.Log("Ad: interstitial loaded"); }
    public virtual bool InterstitialReady() { return InterstitialLoaded; }
    public virtual void RequestInterstitialShow() { InterstitialLoaded = false; Debug.Log("Ad: interstitial shown"); }
}
