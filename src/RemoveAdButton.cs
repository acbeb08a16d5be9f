/*
 * Greys the button when the interstitial flag is off. A press while the flag is on restores the
 * time scale and opens the shop panel. In in-game scenes the press also shows the small shop
 * comment. Elsewhere it hides that comment and posts SetAllUnchoosed. Every press is logged to
 * analytics, whether or not the shop opened.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using milaTor.Widget;
using UnityEngine.UI;

public class RemoveAdButton : MonoBehaviour, IPointerUpHandler
{

    // Use this for initialization
    void Start()
    {
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);

        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (SDKManager.Instance().isAdmobInterstitialOpen)
        {
            TimeManager.scale = 1;

            if (Application.loadedLevelName.Contains("ingame"))
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanel, true);
                UITween.ShowTween("LittleShopComment");
                UITween.ShowTween("IsShopPanelOpen");

            }
            else
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanel, true);
                UITween.HideTween("LittleShopComment");

                NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");

                UITween.ShowTween("IsShopPanelOpen");

            }
        }
        GoogleAnalyticsV4.instance.LogEvent(">>Scene:" + Application.loadedLevelName + ">>RemoveAds", Application.loadedLevelName, " Count:", 0);

    }
}
