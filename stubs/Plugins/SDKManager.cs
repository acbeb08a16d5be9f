// Stand-in for the ads and billing SDK (SDKManager, SDKComponent): no store and no ads. Billing
// answers unpaid and rewarded ads are never available, unless a test's own call says otherwise;
// interstitials are logged, not shown. Written from the scripts' calls.
using System;
using UnityEngine;

namespace GooglePlayBilling { }

/// <summary>A component that can be billed; BuySucceeded runs when a purchase is paid.</summary>
public abstract class SDKComponent : MonoBehaviour
{
    public abstract void BuySucceeded();
}

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static SDKManager instance;
    bool paid;
    bool rewardedAdAvailable;

    static SDKManager() { Host.Resetting += () => instance = null; }

    public static SDKManager Instance() { return instance ?? (instance = new SDKManager()); }

    /// <summary>On until the player pays to remove ads; kept in PlayerPrefs.</summary>
    public bool isAdmobInterstitialOpen { get { return PlayerPrefs.GetInt("isAdmobInterstitialOpen", 1) == 1; } }

    public void CloseAdMobeInterstitialAllTheTime() { PlayerPrefs.SetInt("isAdmobInterstitialOpen", 0); }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (isAdmobInterstitialOpen) Debug.Log("Interstitial ad " + type + " (not shown)");
    }

    public void BillItem(SDKComponent buyer, string key)
    {
        Debug.Log("Billing " + key + ": " + (paid ? "paid" : "not paid"));
        if (paid) buyer.BuySucceeded();
    }

    /// <summary>Shows a rewarded ad: the reward when one completes, else the "no ad" answer.</summary>
    public void ShowRewardedAd(Action onReward, Action onNoAd)
    {
        Debug.Log("Rewarded ad: " + (rewardedAdAvailable ? "completed" : "none available"));
        if (rewardedAdAvailable) onReward(); else onNoAd();
    }

    /// <summary>Test side: the store answers paid from now on.</summary>
    public void AnswerPaid(bool value) { paid = value; }

    /// <summary>Test side: rewarded ads complete from now on.</summary>
    public void MakeRewardedAdAvailable(bool value) { rewardedAdAvailable = value; }
}
