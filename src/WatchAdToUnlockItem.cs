using UnityEngine;

/// <summary>
/// The unlock dialog of a locked item, built in code: watch an ad for it, or buy it with cash.
/// WatchAd sends the reward method to the target when the ad completes, and "OnAdNoAvailable"
/// when there is none; Buy sends the buy method when the user's money covers the price.
/// </summary>
public class WatchAdToUnlockItem : MonoBehaviour
{
    public static string noAdsAvailable = "No video ad is available now.\nPlease try again later.";
    static WatchAdToUnlockItem openInfo;
    public GameObject target;
    public int price;
    public string buyMethod;
    public string rewardMethod;

    public static void AddInfo(GameObject target, string message, string price, string buyMethod, string rewardMethod)
    {
        CloseInfo();
        openInfo = new GameObject("WatchAdToUnlockItem").AddComponent<WatchAdToUnlockItem>();
        openInfo.target = target;
        openInfo.price = int.Parse(price);
        openInfo.buyMethod = buyMethod;
        openInfo.rewardMethod = rewardMethod;
        InfoWindowsCtrl.AddText(openInfo.transform, "Message", message);
        InfoWindowsCtrl.AddText(openInfo.transform, "Price", price);
        InfoWindowsCtrl.AddButton(openInfo.transform, "WatchAd", openInfo.WatchAd);
        InfoWindowsCtrl.AddButton(openInfo.transform, "Buy", openInfo.Buy);
        InfoWindowsCtrl.AddButton(openInfo.transform, "Close", CloseInfo);
    }

    public static void CloseInfo()
    {
        if (openInfo != null)
        {
            Destroy(openInfo.gameObject);
            openInfo = null;
        }
    }

    void WatchAd()
    {
        CloseInfo();
        SDKManager.Instance().ShowRewardedAd(() => target.SendMessage(rewardMethod), () => target.SendMessage("OnAdNoAvailable"));
    }

    void Buy()
    {
        CloseInfo();
        if (Main.Sington().GetUserData().money >= price)
        {
            target.SendMessage(buyMethod);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(target, "Not enough cash!\nDo you want to buy some?", "GoShop");
        }
    }
}
