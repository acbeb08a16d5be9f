/*
 * Runs the garage screen where the player picks, buys, paints, re-wheels and upgrades a car. Awake
 * loads the Car records, instantiates a show model for each under busSpace and sets nowCar to the
 * saved car; cars and carShows share that index, and the display and purchase methods read the
 * current car through it. Start wires the tab buttons, the scroller drag-end events and the
 * ChangeColor, ChangeWheel and FreashPage notifications, then FreashPage redraws lock state,
 * prices and stat bars. Cash purchases deduct user money directly, while real-money ones go
 * through SDKManager.BillItem and come back through BuySucceeded. Item cells preview paints and
 * wheels through notifications, and CheckCarSurface restores the last unlocked ones before Play
 * saves the choice.
 */
using UnityEngine;
using milaTor.Widget;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class Garage : SDKComponent {
	/// <summary>
	/// Set in Awake to the Garage that woke last; GetSington returns it.
	/// </summary>
	public static Garage single;
	/// <summary>
	/// Play sets this to 1 when entering free mode; Start shows startip only while it is still 0.
	/// </summary>
	public int isfirstfreemode=0;
	public GameObject startip;
	public GameObject UnlockStartTip;
	public Text nowstartext;
	/// <summary>
	/// Index into both cars and carShows, which Awake fills in the same order, so one index selects
	/// both the data and its show model.
	/// </summary>
	public int nowCar =0;
	public List<GameDataEditor.GDECarData> cars=new List<GameDataEditor.GDECarData>();
	public List<GameObject> carShows=new List<GameObject>();
	public Transform busSpace;

	public Transform ccamera;

	public Color disableColor;
	public Color enableColor;

	public Text carNeedMoney;
	public Text CarNeedRealMoneyText;

	public float maxSpeedValue;
	public ImageSlot speedInfo;
	
	public float maxHandingValue;
	public ImageSlot handingInfo;
	public int maxLevelValue;
	public ImageSlot levelInfo;

	public Text upgradeNeedMoney;
	public Text fullyUpgradeNeedRealMoneyText;

	/// <summary>
	/// Mirrors whether the CarLock tween is showing, so FreashPage calls ShowTween or HideTween
	/// only when the lock state actually changes.
	/// </summary>
	private bool isnowPageLock;

	public ThreeStateButton paintButton;
	public ThreeStateButton wheelButton;
	public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;
    public Color itemChooseColor;
    public Color itemUnchooseColor;

    public bool unlockEveryThing;

	public BuyCarControl CarControl;
	public PaintItemControl paintItemControl;
    public WheelItemControl wheelControl;
	public EnhancedUI.EnhancedScroller.EnhancedScroller buyCarScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller paintScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller wheelScroller;
    public Button cashBuyCarButton;
    public Button realMoneyBuyCarButton;
    public Button claimCarButton;
    public GameObject FirstPurchaseButton;

    public static Garage GetSington()
    {
        return Garage.single;
    }

    public void Awake()
    {
        Garage.single = this;
        // The order of these keys fixes each car's index in cars, which firstPurchaseReward
        // depends on.
        List<string> allKeysOfSchema = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < allKeysOfSchema.Count; i++)
        {
            GameDataEditor.GDECarData carData;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(allKeysOfSchema[i], out carData);
            // Each car is checked before it is stored, so a locked paint or wheel saved as current
            // is swapped back to its temppaint or tempwheel.
            CheckCarSurface(carData);
            cars.Add(carData);
        }
        
		for (int i = 0; i < cars.Count; i ++) {
			GameObject newbus = (GameObject) Instantiate(Resources.Load("ShowBus/"+cars[i].toshow));
			// Local position and rotation are read before reparenting and written back after it,
			// so the prefab's own offsets end up relative to busSpace instead of keeping its world
			// placement.
			Vector3 newpos=newbus.transform.localPosition;
            Vector3 newrot = newbus.transform.localRotation.eulerAngles;
            newbus.transform.parent=busSpace;
			newbus.transform.localPosition=newpos;
            newbus.transform.localRotation = Quaternion.Euler(newrot);
			carShows.Add(newbus);
			// If no key matches the saved nowcar, nowCar keeps its initial value of 0.
			if(cars[i].Key==Main.Sington().GetUserData().nowcar)
			{
				nowCar = i;
			}
		}
	}

	// Use this for initialization
	void Start () {
        // Selects the buy-car tab and draws the page before the listeners below are attached.
        BuyCarClick();
        // Registers this object for the named notifications; ChangeColor and ChangeWheel below
        // take the posted Notification, whose sender is an ItemBuyButton.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");


        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");


        // Each drag-end handler receives the index the scroller settled on and uses it as an index
        // into cars, paint_list or wheel_list.
        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;


        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgradeClick);
        buyCarButton._button.onClick.AddListener(BuyCarClick);



		// Cleared before FreashPage so that a locked current car shows the CarLock tween on the
		// first refresh.
		isnowPageLock = false;
		UITween.SetTweenHide("CarLock");
        FreashPage();

        // Two seconds after Start, opens the daily bonus through the top bar when this is the
        // first entry of the day.
        DOVirtual.DelayedCall(2, () =>
        {
            if (DailyBonusControl.TodayIsFirstEnterGame())
            {
                TopBarW topbar = GameObject.FindObjectOfType<TopBarW>();
                topbar.OnDailyClick();
            }

        });

        DOVirtual.DelayedCall(1, () =>
        {
            CarControl.JumpTo(nowCar);
        });

        // The start tip shows only when free mode is unlocked and Play has not yet set
        // isfirstfreemode.
        if (ModeInfo.GetSington().UnlockFreeMode() && isfirstfreemode==0)
        {
            startip.SetActive(true);
        }
        else
        {
            startip.SetActive(false);
        }

        // The unlock tip, showing the current star count, appears while free mode is locked and
        // the count is below 36.
        if (ModeInfo.GetSington().UnlockFreeMode() || ModeInfo.GetSington().NowStarNumber() >= 36)
        {
            UnlockStartTip.SetActive(false);
        }
        else
        {
            nowstartext.text = ModeInfo.GetSington().NowStarNumber().ToString();
            UnlockStartTip.SetActive(true);
        }


        // The tip is scheduled only while the ShowGarageTip counter is below 1, and only when the
        // first-purchase button check passes.
        if (PlayerPrefs.GetInt("ShowGarageTip", 0) < 1)
        {
            if (FirstPurchaseSingleton.instance.CheckButtonState())
            {
                Invoke("ShowGarageTip", 1);
            }

        }

    }

    [ContextMenu("ShowGarageTip")]
    public void ShowGarageTip()
    {
        // Opens the tip only when the widget stack is empty; otherwise the counter is left
        // unchanged, so a later Start can schedule the tip again.
        if (wSingleton<milaTor.Widget.WidgetManager>.Instance.nowStackSize == 0)
        {
            Instantiate(Resources.Load("Garage_Tip"));
            PlayerPrefs.SetInt("ShowGarageTip", PlayerPrefs.GetInt("ShowGarageTip", 0) + 1);
        }
    }
	public void Play()
    {
        // Reverts any locked paint or wheel before saving the car choice, so a previewed but
        // unbought part is not carried into play.
        CheckCarSurface();
        Main.Sington().GetUserData().nowcar=GetNowCar().Key;
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            // Free mode always starts at level 1 in the ingameDay scene; other modes open the
            // level picker instead.
            Main.Sington().GetUserData().nowlevel = 1;
            Loading.LoadScene("ingameDay", "Loading");
            isfirstfreemode = 1;
        }
        else
        {
            LevelAndScenePanelControl.instance.Show();
        }
	}


    public  void CheckCarSurface()
    {
        // Applies the revert to the current car, then posts FreashPartyBusSurface so the shown
        // model is repainted.
        CheckCarSurface(cars[nowCar]);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }

    private void CheckCarSurface(GameDataEditor.GDECarData carData)
    {
        // An unlocked current paint or wheel is left alone; a locked one falls back to the last
        // unlocked choice stored in temppaint or tempwheel.
        if (!carData.nowpaint.isunlcok)
        {
            carData.nowpaint = carData.temppaint;


        }
        if (!carData.nowwheel.isunlcok)
        {
            carData.nowwheel = carData.tempwheel;


        }
    }

	public void OnBack()
    {
		ChangeScene.StartChange("Cover", 2f);
	}

	void ChangeColor(NotificationCenter.Notification note){
		// An unlocked paint is also stored in temppaint, the fallback CheckCarSurface restores; a
		// locked one is applied only as a preview. Sound and repaint happen only when the paint
		// actually changes.
		if(((ItemBuyButton)note.sender).data.isunlcok)
			GetNowCar().temppaint=((ItemBuyButton)note.sender).data;
		if(GetNowCar().nowpaint!=((ItemBuyButton)note.sender).data)
		{
			MasterAudio.PlaySound("Paint", 1);
            GetNowCar().nowpaint=((ItemBuyButton)note.sender).data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		}
	}

	void ChangeWheel(NotificationCenter.Notification note){
		// Same flow as ChangeColor, applied to wheels, with tempwheel as the fallback.
		if(((ItemBuyButton)note.sender).data.isunlcok)
			GetNowCar().tempwheel = ((ItemBuyButton)note.sender).data;
		if(GetNowCar().nowwheel!=((ItemBuyButton)note.sender).data)
		{
			MasterAudio.PlaySound("WheelUpdate", 1);
			GetNowCar().nowwheel =((ItemBuyButton)note.sender).data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		}
	}


	public GameDataEditor.GDECarData GetNowCar()
	{
		return cars[nowCar];
	}

	public void FreashPage()
	{
		// Rebuilds the whole page from cars[nowCar]: the item lists, the visible model, the lock
		// overlay, the prices and the stat bars.
		CarControl.freshData ();
		paintItemControl.FreshView (false);
        wheelControl.FreshView(false);


        // Every show model is hidden first, then only the one at nowCar is shown.
        for (int i = 0; i < carShows.Count; i++)
		{
			carShows[i].SetActive(false);
		}
		carShows[nowCar].SetActive(true);
		
		if (cars[nowCar].isunlcok)
		{
			if(isnowPageLock)
			{
				UITween.HideTween("CarLock");
				isnowPageLock = false;
			}
		}
		else
		{

            // A realmoney value of "gift" replaces both buy buttons with the claim button.
            if (cars[nowCar].realmoney == "gift")
            {
                claimCarButton.gameObject.SetActive(true);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);

            }
            else
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(true);
                realMoneyBuyCarButton.gameObject.SetActive(true);
            }
			if(!isnowPageLock)
			{
				UITween.ShowTween("CarLock");
				isnowPageLock=true;
			}
		}

        carNeedMoney.text = string.Empty + cars[nowCar].money;
        CarNeedRealMoneyText.text = "$"+GetNowCar().realmoney;
        
        upgradeNeedMoney.text=""+GetNowCar().upgradeMoney;
        fullyUpgradeNeedRealMoneyText.text = "$" + GetNowCar().fullyUpgradePrice;

		// Stat bars are scaled against the car's value at maxLevel. For example, maxSpeed 100,
		// speedAdd 10, maxLevel 5 and currentLevel 2 give a bar limit of 150 and a fill of 120.
		float maxSpeed=GetNowCar().maxSpeed+GetNowCar().speedAdd*GetNowCar().maxLevel;
		float nowSpeed=GetNowCar().maxSpeed+GetNowCar().speedAdd*GetNowCar().currentLevel;

        speedInfo.Init(maxSpeedValue,maxSpeed);
        speedInfo.FreshInfo(nowSpeed);

		float maxHanding=GetNowCar().maxHanding+GetNowCar().handingAdd*GetNowCar().maxLevel;
		float nowHanding=GetNowCar().maxHanding+GetNowCar().handingAdd*GetNowCar().currentLevel;

        handingInfo.Init(maxHandingValue, maxHanding);
        handingInfo.FreshInfo(nowHanding);

		// The level bar's limit is fixed at 5 here, whatever the car's maxLevel is.
		int maxLevel=5;
		int nowLevel = GetNowCar().currentLevel;
        levelInfo.Init(maxLevelValue, maxLevel);
        levelInfo.FreshInfo(nowLevel);

        // The Upgrade panel is hidden once currentLevel reaches maxLevel.
        if (GetNowCar().currentLevel >= GetNowCar().maxLevel)
        {
            UITween.HideTween("Upgrade");
        }
        else
        {
            UITween.ShowTween("Upgrade");
        }
	}


    public void BuyCarDragEnd(int i) {
        nowCar= i;
		FreashPage();
        // FreashPage already refreshed the lists with false; they are refreshed again with true
        // for the newly selected car.
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }
    public void PaintDragEnd(int i) {
        // Looks for the chosen paint in the active cells at positions 3 and then 2, so at least
        // four active cells are expected. If neither cell holds the paint, nothing is clicked and
        // only the page is redrawn.
        var newPaint = cars[nowCar].paint_list[i];
        var fourthCell = (paintScroller.activeCellViews[3] as ItemBuyButton);
        if (fourthCell.data.Key == newPaint.Key)
        {
            // The type is set before OnClick so that the cell posts ChangeColor rather than
            // ChangeWheel.
            fourthCell.type = ItemBuyButton.ItemType.paint;      
            fourthCell.OnClick();
        }
        else {
            var thirdCell = (paintScroller.activeCellViews[2] as ItemBuyButton);
            if (thirdCell.data.Key == newPaint.Key)
            {
                thirdCell.type = ItemBuyButton.ItemType.paint;
                thirdCell.OnClick();
            }

        }

        FreashPage();
    }
    public void WheelDragEnd(int i) {
        // Same cell search as PaintDragEnd, run on the wheel scroller, with each cell clicked as a
        // wheel item.
        var newWheel = cars[nowCar].wheel_list[i];
        var fourthCell = (wheelScroller.activeCellViews[3] as ItemBuyButton);
        if(fourthCell.data.Key == newWheel.Key)
        {
            fourthCell.type = ItemBuyButton.ItemType.wheel;
            fourthCell.OnClick();
        }
        else
        {
            var thirdCell = (wheelScroller.activeCellViews[2] as ItemBuyButton);
            if (thirdCell.data.Key == newWheel.Key)
            {
                thirdCell.type = ItemBuyButton.ItemType.wheel;
                thirdCell.OnClick();
            }

        }
       FreashPage();
	}



	public void OnRealMoneyBuy()
	{
		// Real-money purchase of the current car; the result comes back through BuySucceeded.
		SDKManager.Instance().BillItem(this, GetNowCar().payKey);
		
	}





	public void UPgradeCar()
	{
		UPgradeCarYes();
	}
	
	void UPgradeCarYes()
	{
        // Cash upgrade: upgradeMoney is deducted and currentLevel rises by one; a short balance
        // opens the shop prompt instead.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upgradeMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upgradeMoney;
            GetNowCar().currentLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade", 1);
        }
        else
        {
			// Passes "GoShop", which is the name of the method below.
			InfoWindowsCtrl.AddInfo(this.gameObject,"Not enough cash!\nDo you want to buy some?","GoShop");

		}
	}


    public void OnAdNoAvailable()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, WatchAdToUnlockItem.noAdsAvailable, string.Empty, true);

    }


    public void OnGiftCarClaim()
    {
        TopBarW topbar = GameObject.FindObjectOfType<TopBarW>();
        topbar.OnFirstPuechaseClick();
    }

    public void OnFullyUpgrade()
	{
		// A full upgrade can be bought only for an owned car, which lets BuySucceeded tell the two
		// purchase kinds apart by isunlcok.
		if(GetNowCar().isunlcok)		
		{
			SDKManager.Instance().BillItem(this, GetNowCar().fullyUpgradePurchaseID);
			
		}
		
	}
    public override void BuySucceeded()
    {
        // A locked current car means the car itself was bought, so it is unlocked, together with
        // its paints and wheels when unlockEveryThing is set; an unlocked car means a full-upgrade
        // purchase.
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            if (unlockEveryThing)
            {
                UnloclAllCarComponent();
            }

            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            MasterAudio.PlaySound("Buy", 1);
        }
        else
        {
            FullUpgradeSuccess();

        }

        FreashPage();
    }

    public void UnloclAllCarComponent()
    {
        for (int i = 0; i < GetNowCar().paint_list.Count; i++)
        {
            GetNowCar().paint_list[i].isunlcok = true;
        }
        for (int i = 0; i < GetNowCar().wheel_list.Count; i++)
        {

            GetNowCar().wheel_list[i].isunlcok = true;
        }
    }

    public void FullUpgradeSuccess()
    {
        // Each successful full-upgrade purchase adds one level, the same as a cash upgrade.
        GetNowCar().currentLevel++;
        MasterAudio.PlaySound("upgrade", 1);
        FreashPage();
    }


	public void BuyCar()
	{
		BuyCarYes();
	}
	void BuyCarYes()
	{
		// With too little money the shop prompt opens and the car stays locked; otherwise the
		// price is deducted and the car is unlocked.
		if (Main.Sington().GetUserData().money < cars[nowCar].money)
		{
			InfoWindowsCtrl.AddInfo(this.gameObject,"Not enough cash!\nDo you want to buy some?","GoShop");
			return;
		}
		Main.Sington().GetUserData().money -= cars[nowCar].money;
		cars[nowCar].isunlcok = true;
		
		FreashPage();
		MasterAudio.PlaySound("Buy", 1);
	}

    void GoShop()
    {
        // Pushes the shop panel onto the widget stack and sets the shop tweens for the garage
        // context, with LittleShopComment hidden.
        wSingleton<milaTor.Widget.WidgetManager>.Instance.Push(WidgetName.ShopPanel, true, false, false, false);
        UITween.HideTween("LittleShopComment");
        UITween.ShowTween("IsShopPanelOpen");
    }



    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);

        // Scrolls to the current paint and runs PaintDragEnd on its index, so the selection and
        // the page both match it.
        int nowPaintNumber= GetNowPaintNumber();
        paintItemControl.JumpTo(nowPaintNumber);
        paintScroller.RefreshActive();
        PaintDragEnd(nowPaintNumber);

    }
    public void WheelClick()
    {
         UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);

        int nowNumber = GetNowWheelNumber();
        wheelControl.JumpTo(nowNumber);
        wheelScroller.RefreshActive();
        WheelDragEnd(nowNumber);
        
    }
    public void UpgradeClick()
    {
         UITween.HideTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.HideTween("BuyCarBanner");
		UITween.ShowTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);
            // The upgrade and buy-car tabs also close any open watch-ad dialog.
            WatchAdToUnlockItem.CloseInfo();
    }
    public void BuyCarClick()
    {
            UITween.HideTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.ShowTween("BuyCarBanner");
		UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);

        FreashPage();
            WatchAdToUnlockItem.CloseInfo();
    }
	

	public int GetNowPaintNumber()
	{
		// Matches by Key and returns 0 when the current paint is absent, so the first item serves
		// as the fallback.
		for(int i=0;i<cars[nowCar].paint_list.Count;i++)
		{
			if(cars[nowCar].paint_list[i].Key==cars[nowCar].nowpaint.Key)
			{
				return i;
			}
		}
		return 0;
	}

	public int GetNowWheelNumber()
	{
        Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
		// Same key search over wheel_list, also falling back to index 0.
		for(int i=0;i<cars[nowCar].wheel_list.Count;i++)
		{
            Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
            if (cars[nowCar].wheel_list[i].Key==cars[nowCar].nowwheel.Key)
			{
				return i;
			}
		}
		return 0;
	}

    void Update()
    {

    }

    public void firstPurchaseReward()
    {
        // Unlocks the cars at indexes 6 and 7, positions set by the key order in Awake; this needs
        // at least eight cars.
        cars[6].isunlcok = true;
        cars[7].isunlcok = true;
        FreashPage();
    }
}
