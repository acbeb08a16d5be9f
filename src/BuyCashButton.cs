/*
 * A shop button that starts a purchase of the item named by key through SDKManager. On success it
 * adds AddCoin to the user's money, while tempAddCoin is only displayed, and it can also turn
 * interstitial ads off for good.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent
{
    public string key;
    public int AddCoin; // 實際獲得money
    public bool removeAd;
    public Text addText;
    public int tempAddCoin; // 商品標示money
    public Text tempAddCoinText;
    public float price; // 商品價格
    public Text priceText;
    public Image icon;
    public Image hotImage;

    void Start()
    {
    }
    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");

        if (removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }

    /// <summary>
    /// Editor helper that writes the values into the texts, showing a price of 0.99 as "$0.99";
    /// tempAddCoinText is the only optional label.
    /// </summary>
    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        addText.text = AddCoin.ToString();
        if (tempAddCoinText != null)
            tempAddCoinText.text = tempAddCoin.ToString();

        priceText.text = "$" + price.ToString("f2");
    }
}
