// SDK — plain stand-in for the ad, billing, cross-promotion and rating services: no ads are shown and nothing is
// charged; reward ads complete at once (unless a test sets SDKManager.RewardAdReady = false), purchases answer
// unpaid (unless a test sets SDKManager.BillingPaid = true), and every request goes to the log.
using System;
using UnityEngine;

namespace ExtensityMethodLibrary { static class Placeholder { } }
namespace PromotSystemLibrary { static class Placeholder { } }

public class SDKComponent : MonoBehaviour
{
    public virtual void OnRewardAdCompleted() { }
    public virtual void BuySucceeded() { }
}

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }
    public static bool RewardAdReady = true, BillingPaid;
    static SDKManager instance;
    bool interstitialsClosed;
    public static SDKManager Instance() => instance ??= new SDKManager();

    public void ShowInterstitialAds(InterstitialAdsType adsType) =>
        Debug.Log("SDK: interstitial " + adsType + (interstitialsClosed ? " (closed)" : " (none shown)"));
    public void CloseAdMobeInterstitialAllTheTime() { interstitialsClosed = true; Debug.Log("SDK: interstitials closed"); }
    public bool IsRewardAdReady() => RewardAdReady;

    public void WatchRewardAd(SDKComponent caller)
    {
        Debug.Log("SDK: reward ad " + (RewardAdReady ? "completed" : "not ready"));
        if (RewardAdReady) caller.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent caller, string purchaseId)
    {
        Debug.Log("SDK: bill " + purchaseId + (BillingPaid ? " paid" : " unpaid"));
        if (BillingPaid) caller.BuySucceeded();
    }
}

public static class MoreGameButton
{
    public static void OpenMoreGames(bool flag, string from) => Debug.Log("SDK: more games (" + from + ")");
}

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;
    public static RatemeLevelHandler GetInstance() => instance ??= new RatemeLevelHandler();
    public void CompleteLevel(string level, Action onDone) { Debug.Log("SDK: level " + level + " complete, no rating asked"); onDone(); }
}
