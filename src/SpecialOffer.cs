/*
 * Purchase offer: a click asks SDKManager to bill the key. On success it adds AddCoin, calls
 * CloseAdMobeInterstitialAllTheTime when removeAd is set, and destroys itself.
 */
using UnityEngine;
using GooglePlayBilling;

public class SpecialOffer : SDKComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd;
    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this,key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        Destroy(gameObject);
    }
}
