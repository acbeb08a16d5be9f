/*
 * Draws one paint or wheel item in a scroller and handles selecting and unlocking it. LoadData
 * binds a GDEItemData and draws it locked or unlocked. OnClick always posts ChangeColor or
 * ChangeWheel, chosen by type, so Garage previews the item; for a locked item it then opens an
 * ad-unlock dialog, or, when that option is off and money suffices, a cash confirmation. The paths
 * end in UnlockItemSuccess, which marks the data unlocked, redraws the cell and posts the change
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBuyButton : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView {
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;
    public GameDataEditor.GDEItemData data;
    public enum ItemType { wheel, paint };
    /// <summary>
    /// Decides which notification ChangeData posts and which dialog text is used; Garage sets it
    /// before calling OnClick.
    /// </summary>
    public ItemType type;

    /// <summary>
    /// ToggleSelectFlag enables the selected frames and disables the unselected ones for a chosen
    /// item, and does the reverse otherwise.
    /// </summary>
    public Image[] selectedFrame;
    public Image[] unSelectFrame;

    /// <summary>
    /// When true, a locked item opens the watch-ad dialog and the cash confirmation is skipped.
    /// </summary>
    public bool watchAdOption = true;

    public void ToggleSelectFlag(bool isSelected)
    {
        for (int i = 0; i < selectedFrame.Length; i++)
        {
            selectedFrame[i].enabled = isSelected;
        }
        for (int i = 0; i < unSelectFrame.Length; i++)
        {
            unSelectFrame[i].enabled = !isSelected;
        }

    }
    // Use this for initialization
    void Start () {
	}
	
	
	public void LoadData(GameDataEditor.GDEItemData ndata) {
        this.data = ndata;
        if (data.isunlcok) {
            SetUnLock();
        }
        else
        {
            SetLock();
        }

	}

    public void OnClick() {
        MasterAudio.PlaySound("Menu_Click01", 1);

        if (data.isunlcok) {
			
			ChangeData();
        }
        else {
            // A locked item is previewed too; Garage keeps the last unlocked one to go back to.
            ChangeData();
            if (watchAdOption)
            {
                ShowWatchAdOptionDialog();
                return;
            }

            if (type == ItemType.paint)
            {
                // Without enough money nothing opens beyond the preview.
                if (Main.Sington().GetUserData().money >= data.money)
                {
                    InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this PAINT?", "BuyYes");
                }
            }
            if (type == ItemType.wheel)
            {
                if (Main.Sington().GetUserData().money >= data.money)
                {
                    InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this TYRE?", "BuyYes");
                }
            }
        }
      
    }

    private void ShowWatchAdOptionDialog()
    {
        if (type == ItemType.paint)
        {
            // Passes the cash price along with the names of this object's BuyYes and
            // UnlockItemSuccess methods.
            WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this PAINT?",data.money.ToString(), "BuyYes", "UnlockItemSuccess");
        }
        if (type == ItemType.wheel)
        {
            WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this TYRE?", data.money.ToString(), "BuyYes", "UnlockItemSuccess");
        }
        
    }

    public void OnAdNoAvailable()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, WatchAdToUnlockItem.noAdsAvailable,string.Empty,true);

    }


	 void ChangeData()
    {
        if (type == ItemType.paint) {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if (type == ItemType.wheel) {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
    }

    void BuyYes()
    {
        // Cash path: the price comes off the user's money before the shared unlock step.
        Main.Sington().GetUserData().money -= data.money;
        UnlockItemSuccess();
    }

    public void UnlockItemSuccess()
    {
        data.isunlcok = true;
        GoogleAnalyticsV4.instance.LogEvent("BuyItem", data.Key, "money", 0);

        SetUnLock();

        // Posting the change again after unlocking lets Garage store this item as its temppaint or
        // tempwheel fallback.
        ChangeData();
        MasterAudio.PlaySound("Buy", 1);
    }


    void GoShop()
    {
        // In an ingame scene the LittleShopComment tween is shown; elsewhere it is hidden and
        // SetAllUnchoosed is posted.
        if(Application.loadedLevelName.Contains("ingame"))
        {
            wSingleton<milaTor.Widget.WidgetManager>.Instance.Push(milaTor.Widget.WidgetName.ShopPanel, true, false, false, false);

            UITween.ShowTween("LittleShopComment");
            UITween.ShowTween("IsShopPanelOpen");
        }
        else
        {
            wSingleton<milaTor.Widget.WidgetManager>.Instance.Push(milaTor.Widget.WidgetName.ShopPanel, true, false, false, false);
            UITween.HideTween("LittleShopComment");
            NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
            UITween.ShowTween("IsShopPanelOpen");
        }
    }

    void SetLock()
    {
        
            // For a paint the tint is the item colour at half strength with alpha restored, so
            // (0.8, 0.4, 0.2, 1) becomes (0.4, 0.2, 0.1, 1); a wheel shows its icon sprite at
            // native size instead.
            Color lockedColor = data.paintcolor * 0.5f;
            if (type == ItemType.paint){
                lockedColor.a = 1;
                paintColor.color = lockedColor;
            }
            if (type == ItemType.wheel) {
                lockedColor = Color.white * 0.5f;
                lockedColor.a = 1;
                paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
                paintColor.SetNativeSize();
        }

            lockedColor = Color.white * 0.5f;
            lockedColor.a = 1;
            

            carlock.gameObject.SetActive(true);
            needmoney.text =string.Empty + data.money;

        // A locked item hides its unselected frames; SetUnLock turns them back on.
        for (int i = 0; i < unSelectFrame.Length; i++)
        {
            unSelectFrame[i].enabled = false;
        }
    }


    void SetUnLock()
    {
        
            paintColor.color = data.paintcolor;

            if (type == ItemType.wheel) {
                paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
                paintColor.SetNativeSize();
                // A wheel's tint is reset to white so its icon shows in its own colours.
                paintColor.color = Color.white;
            }
            button.color = Color.white;
            carlock.gameObject.SetActive(false);

        for (int i = 0; i < unSelectFrame.Length; i++)
        {
            unSelectFrame[i].enabled = true;
        }
    }
}
