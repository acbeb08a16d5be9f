// The scenes, built in code as a scene file would hold them: the objects, their components and
// the inspector wiring. "Cover", "LevelSelect" and "Loading" are empty scenes. Prefab assets (cells,
// passengers, the special offer, Replace's object) are made here; the rest load from Resources.
using System;
using System.Collections.Generic;
using System.Linq;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using milaTor.Widget;
using PromotSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene builders that Register hands to Host by name. Garage and ingameDay both start with
/// Widgets, which creates the camera and top bar that later lookups by name depend on. After that,
/// each builder adds its own objects and wires the component fields one by one.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Garage", Garage);
        Host.RegisterScene("ingameDay", InGameDay);
        // These three names get builders that create nothing.
        foreach (string empty in new[] { "Cover", "LevelSelect", "Loading" }) Host.RegisterScene(empty, () => { });
    }

    /// <summary>
    /// The parent is set before the position, with worldPositionStays false, so x, y and z are
    /// local to the parent. A root object gets them as world coordinates.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(Obj(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>
    /// The label text is the button's own name, so Screen prints it under that name and "click
    /// Name" finds it.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(Label(name, parent, name).gameObject);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A UITween; a hidden one starts scaled to zero.</summary>
    static UITween Tween(GameObject g, string tweenName, bool hidden = false)
    {
        // A zero scale makes Shown false: the object cannot be clicked and Screen skips it until
        // something scales it up.
        UITween tween = Add<UITween>(g);
        tween.tweenName = tweenName;
        if (hidden) g.transform.localScale = Vector3.zero;
        return tween;
    }

    static AudioSource Sound(string name, Transform parent, float length)
    {
        AudioSource source = Add<AudioSource>(Obj(name, parent));
        // Each source gets its own clip, named after the source.
        source.clip = new AudioClip { name = name, length = length };
        return source;
    }

    static Sprite Icon(string name) { return Resources.Load<Sprite>("Icon/" + name); }

    static MeshRenderer Mesh(string name, Transform parent, params Material[] materials)
    {
        MeshRenderer renderer = Add<MeshRenderer>(Obj(name, parent));
        renderer.sharedMaterials = materials;
        return renderer;
    }

    /// <summary>
    /// A bare Image on its own object, used for bars, marks, frames and icons.
    /// </summary>
    static Image Bar(string name, Transform parent) { return Add<Image>(Obj(name, parent)); }

    /// <summary>
    /// The slot's image sits on the slot's own object.
    /// </summary>
    static ImageSlot Slot(string name, Transform parent)
    {
        ImageSlot slot = Add<ImageSlot>(Obj(name, parent));
        slot.slotImage = Add<Image>(slot.gameObject);
        return slot;
    }

    /// <summary>A paint or wheel tile: colour, lock, price and frames, tapped through its Button.</summary>
    static ItemBuyButton ItemTile(GameObject g)
    {
        // The Button on the tile calls the item's OnClick. The Image on the same object fills the
        // button field, and Price is a child of Lock.
        ItemBuyButton item = Add<ItemBuyButton>(g);
        item.button = Add<Image>(g);
        Add<Button>(g).onClick.AddListener(item.OnClick);
        item.paintColor = Bar("Color", g.transform);
        item.carlock = Bar("Lock", g.transform);
        item.needmoney = Label("Price", item.carlock.transform);
        item.selectedFrame = new[] { Bar("Selected", g.transform) };
        item.unSelectFrame = new[] { Bar("Frame", g.transform) };
        return item;
    }

    /// <summary>
    /// The control sits on the same object as its EnhancedScroller. Only a BuyCarControl or a
    /// CarItemControl gets the scroller and cell wired; the CarItemControl branch needs the cell to
    /// be an ItemBuyButton.
    /// </summary>
    static T Scroller<T>(string name, Transform parent, EnhancedScrollerCellView cell) where T : Component
    {
        GameObject g = Obj(name, parent);
        EnhancedScroller scroller = Add<EnhancedScroller>(g);
        T control = Add<T>(g);
        if (control is BuyCarControl cars) { cars.scroller = scroller; cars.cellPrefab = cell; }
        if (control is CarItemControl items) { items.scroller = scroller; items.cellPrefab = (ItemBuyButton)cell; }
        return control;
    }

    /// <summary>
    /// The tab's Text shows its name, and the Chosen mark is a child image.
    /// </summary>
    static ThreeStateButton Tab(string name, Transform parent)
    {
        ThreeStateButton tab = Add<ThreeStateButton>(Obj(name, parent));
        tab._button = Add<Button>(tab.gameObject);
        Add<Text>(tab.gameObject).text = name;
        tab.choosedMark = Bar("Chosen", tab.transform).gameObject;
        return tab;
    }

    /// <summary>The panels, the shop, the top bar and the settings that both scenes hold.</summary>
    static void Widgets()
    {
        // A root named "Main Camera", which Garage later finds by that name.
        Add<Camera>(Obj("Main Camera", null, 0, 3, -8));
        Transform widgets = Add<WidgetManager>(Obj("WidgetManager")).transform;
        // One inactive panel with a Title per WidgetName except TopBar, which is built separately
        // below as its own root.
        foreach (WidgetName panelName in Enum.GetValues(typeof(WidgetName)).Cast<WidgetName>().Where(n => n != WidgetName.TopBar))
        {
            GameObject panel = Obj(panelName.ToString(), widgets);
            Label("Title", panel.transform, panelName.ToString());
            panel.SetActive(false);
        }
        // Found by name, so WidgetName needs a ShopPanel value for this to find a panel.
        Transform shopPanel = widgets.Find("ShopPanel");
        Shop shop = Add<Shop>(shopPanel.gameObject);
        // Six packs, each reading index i-1 of the arrays below. Cash3, for example, gets key
        // "com.game.cash3", price 4.99, 15000 coins and 10000 shown coins. The shop lists grow in
        // the same order, so list entry k belongs to Cash(k+1), and only Cash6 sets removeAd.
        for (int i = 1; i <= 6; i++)
        {
            BuyCashButton cash = Add<BuyCashButton>(Obj("Cash" + i, shopPanel));
            Add<Button>(cash.gameObject).onClick.AddListener(cash.ClickBuy);
            cash.addText = Label("Coins", cash.transform);
            cash.tempAddCoinText = Label("ShownCoins", cash.transform);
            cash.priceText = Label("Price", cash.transform);
            cash.icon = Bar("Icon", cash.transform);
            cash.hotImage = Bar("Hot", cash.transform);
            cash.removeAd = i == 6;
            shop.itemsPurchaseKey.Add("com.game.cash" + i);
            shop.itemsPurchasePrice.Add(new[] { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f }[i - 1]);
            shop.itemsAddCoinCount.Add(new[] { 2000, 5000, 15000, 35000, 80000, 250000 }[i - 1]);
            shop.itemsTempAddCoinCount.Add(new[] { 1500, 4000, 10000, 25000, 55000, 150000 }[i - 1]);
            shop.cashButtonsIcons.Add(Icon("paint"));
        }
        // The editor's menu items, run on the open panel: the saved scene keeps what they filled in.
        shopPanel.gameObject.SetActive(true);
        shop.GetCashButtons();
        shop.FillInfos();
        // Closed again afterwards, so the shop starts hidden like the other panels.
        shopPanel.gameObject.SetActive(false);
        // Both shop labels start scaled to zero.
        Tween(Label("ShopOpen", shopPanel, "Shop is open").gameObject, "IsShopPanelOpen", true);
        Tween(Label("ShopComment", shopPanel, "Watch out: cash buys bus upgrades!").gameObject, "LittleShopComment", true);
        Btn("ShopBack", shopPanel, shop.Back);
        // The offer is made as an asset and handed to the loader as its prefab. Its Buy label's
        // Button calls the offer's ClickBuy.
        GameObject offer = Host.NewAsset("SpecialOfferItem");
        SpecialOffer special = Add<SpecialOffer>(offer);
        special.key = "com.game.specialoffer";
        special.AddCoin = 20000;
        special.removeAd = true;
        Add<Image>(offer);
        Add<Button>(Label("Buy", offer.transform, "Special offer: 20000 coins").gameObject).onClick.AddListener(special.ClickBuy);
        // The loader sits 200 units below the panel's origin, with a 300 by 120 image.
        SpecialOfferLoader loader = Add<SpecialOfferLoader>(Obj("SpecialOfferLoader", shopPanel, 0, -200));
        loader.specialOfferStoreItemPrefab = offer;
        Add<Image>(loader.gameObject).rectTransform.sizeDelta = new Vector2(300, 120);

        // A root object, so its FirstPurchase button has the path "TopBar/FirstPurchase" that
        // Garage looks up.
        TopBarW topBar = Add<TopBarW>(Obj("TopBar"));
        GameObject removeAds = Obj("RemoveAds", topBar.transform);
        Add<Image>(removeAds);
        Add<RemoveAdButton>(removeAds);
        Label("Label", removeAds.transform, "No Ads");
        Btn("FirstPurchase", topBar.transform, topBar.OnFirstPuechaseClick);

        // Each toggle sits on its own label, and its value changes go to the matching SoundSetting
        // handler.
        SoundSetting settings = Add<SoundSetting>(Obj("Settings"));
        settings.music = Add<Toggle>(Label("Music", settings.transform, "Music").gameObject);
        settings.sound = Add<Toggle>(Label("Sound", settings.transform, "Sound").gameObject);
        settings.music.onValueChanged.AddListener(settings.OnMusic);
        settings.sound.onValueChanged.AddListener(settings.OnSound);
    }

    static void Garage()
    {
        // Must come first: Garage finds "Main Camera" and "TopBar/FirstPurchase" by name below,
        // and only Widgets creates them.
        Widgets();
        Garage garage = Add<Garage>(Obj("Garage"));
        Transform canvas = Obj("Canvas").transform;
        garage.busSpace = Obj("BusSpace").transform;
        garage.ccamera = GameObject.Find("Main Camera").transform;
        // All three maximums are 1, and unlockEveryThing is set.
        garage.maxSpeedValue = 1;
        garage.maxHandingValue = 1;
        garage.maxLevelValue = 1;
        garage.unlockEveryThing = true;

        garage.speedInfo = Slot("SpeedBar", canvas);
        garage.handingInfo = Slot("HandlingBar", canvas);
        garage.levelInfo = Slot("LevelBar", canvas);
        // Free mode tips: one that shows it is open, and one holding the star count needed and the
        // player's count.
        garage.startip = Label("FreeModeTip", canvas, "Free mode is open!").gameObject;
        garage.UnlockStartTip = Obj("UnlockStarTip", canvas);
        Label("Need", garage.UnlockStartTip.transform, "Stars to open free mode: 36, you have");
        garage.nowstartext = Label("StarCount", garage.UnlockStartTip.transform);

        // The lock panel's tween is not hidden, so its three buy and claim buttons start shown.
        GameObject carLock = Obj("CarLock", canvas);
        Tween(carLock, "CarLock");
        garage.cashBuyCarButton = Btn("CashBuy", carLock.transform, garage.BuyCar);
        garage.realMoneyBuyCarButton = Btn("RealMoneyBuy", carLock.transform, garage.OnRealMoneyBuy);
        garage.claimCarButton = Btn("ClaimCar", carLock.transform, garage.OnGiftCarClaim);
        GameObject upgrade = Obj("UpgradePanel", canvas);
        Tween(upgrade, "Upgrade");
        // Each price sits on the button it prices, so it hides with it.
        garage.carNeedMoney = Label("CarPrice", garage.cashBuyCarButton.transform);
        garage.CarNeedRealMoneyText = Label("CarRealPrice", garage.realMoneyBuyCarButton.transform);
        // Btn returns the Button, so the price label becomes a child of the button it prices.
        garage.upgradeNeedMoney = Label("UpgradePrice", Btn("Upgrade", upgrade.transform, garage.UPgradeCar).transform);
        garage.fullyUpgradeNeedRealMoneyText = Label("FullyUpgradePrice", Btn("FullyUpgrade", upgrade.transform, garage.OnFullyUpgrade).transform);
        Btn("Play", canvas, garage.Play);
        Btn("Back", canvas, garage.OnBack);
        garage.FirstPurchaseButton = GameObject.Find("TopBar/FirstPurchase");

        // Four tabs under the canvas, each with a Chosen mark.
        garage.paintButton = Tab("PaintTab", canvas);
        garage.wheelButton = Tab("WheelTab", canvas);
        garage.upgredeButton = Tab("UpgradeTab", canvas);
        garage.buyCarButton = Tab("BuyCarTab", canvas);
        // The cells are assets, and one ItemBuyButton cell serves both the paint and wheel
        // scrollers.
        EnhancedScrollerCellView carCell = Add<EnhancedScrollerCellView>(Host.NewAsset("CarCell"));
        ItemBuyButton itemCell = ItemTile(Host.NewAsset("ItemCell"));
        // Each scroller is a child of a banner object that carries a tween; Tween returns that
        // banner's UITween.
        garage.CarControl = Scroller<BuyCarControl>("CarScroller", Tween(Obj("BuyCarBanner", canvas), "BuyCarBanner").transform, carCell);
        garage.paintItemControl = Scroller<PaintItemControl>("PaintScroller", Tween(Obj("PaintBanner", canvas), "PaintBanner").transform, itemCell);
        garage.wheelControl = Scroller<WheelItemControl>("WheelScroller", Tween(Obj("WheelBanner", canvas), "WheelBanner").transform, itemCell);
        // The upgrade banner holds only a label and no scroller.
        Label("UpgradeInfo", Tween(Obj("UpgardeBanner", canvas), "UpgardeBanner").transform, "Upgrade speed and handling");
        // These are the same scrollers that Scroller wired into each control.
        garage.buyCarScroller = garage.CarControl.scroller;
        garage.paintScroller = garage.paintItemControl.scroller;
        garage.wheelScroller = garage.wheelControl.scroller;

        GameObject help = Obj("Help", canvas);
        // Help starts scaled to zero, so its Back and Level buttons cannot be clicked until it is
        // scaled up.
        Tween(help, "Help", true);
        HelpUI helpUI = Add<HelpUI>(help);
        Btn("HelpBack", help.transform, helpUI.OnBack);
        Btn("HelpLevel", help.transform, helpUI.OnLevel);

        Add<UnlockAll>(Obj("UnlockAll"));
        // Two labels under MoreGame. The Promo label carries the animation and a shake tween, and
        // timeDuration is 3.
        MoreGameAnimation moreGame = Add<MoreGameAnimation>(Obj("MoreGame", canvas));
        moreGame.hasObject = Label("Promo", moreGame.transform, "More games").gameObject;
        moreGame.noObject = Label("NoPromo", moreGame.transform, "Rate us").gameObject;
        moreGame.yoAnimation = Add<UiAnimation>(moreGame.hasObject);
        Tween(moreGame.hasObject, "yojoShake");
        moreGame.timeDuration = 3;

        // Three pages, and the dots refer to the page selector. Icons wheel1 and paint stand for
        // the chosen and other dots.
        PageSelect pages = Add<PageSelect>(Obj("Pages", canvas));
        pages.maxPage = 3;
        PagePoint1 dots = Add<PagePoint1>(Obj("PageDots", canvas));
        dots.selector = pages;
        dots.choosePoint = Icon("wheel1");
        dots.noChoosePoint = Icon("paint");

        ItemListCtrl itemList = Add<ItemListCtrl>(Obj("ItemList", canvas));
        itemList.plane = Add<RectTransform>(Obj("Plane", itemList.transform)) as RectTransform;
        // The template is a full item tile under ItemList.
        itemList.copyobj = ItemTile(Obj("ItemTemplate", itemList.transform)).gameObject;
    }

    static string NowCar()
    {
        // The car name comes from the nowcar field of the UserData entry in the data loaded from
        // "gde_data".
        GDEDataManager.Init("gde_data");
        GDEUserDataData user;
        GDEDataManager.DataDictionary.TryGetCustom("UserData", out user);
        return user.nowcar;
    }

    static void InGameDay()
    {
        // Widgets first, as in Garage. Then the player's bus, a barrier car, the rules and stops,
        // the dashboard, the sounds and overlays, and SceneParts.
        Widgets();
        string carName = NowCar();
        // The two materials are shared by the player's bus and the barrier car.
        Material body = new Material { name = "body" };
        Material wheel = new Material { name = "wheel" };

        // The bus stands at z -20. Its wheel colliders sit at x ±1, with the front pair at local z
        // 2 and the rear pair at -2.
        GameObject bus = Obj("Bus", null, 0, 0, -20);
        Add<Rigidbody>(bus);
        RCCCarControllerV2 car = Add<RCCCarControllerV2>(bus);
        car.FrontLeftWheelCollider = Add<WheelCollider>(Obj("WheelFL", bus.transform, -1, 0, 2));
        car.FrontRightWheelCollider = Add<WheelCollider>(Obj("WheelFR", bus.transform, 1, 0, 2));
        car.RearLeftWheelCollider = Add<WheelCollider>(Obj("WheelRL", bus.transform, -1, 0, -2));
        car.RearRightWheelCollider = Add<WheelCollider>(Obj("WheelRR", bus.transform, 1, 0, -2));
        PartyBus partyBus = Add<PartyBus>(bus);
        partyBus.CarName = carName;
        partyBus.body = body;
        partyBus.wheel = wheel;
        partyBus.bodyRenderList.Add(Mesh("Body", bus.transform, body));
        partyBus.wheelRenderList.Add(Mesh("Wheels", bus.transform, wheel));
        Add<VehicleController>(bus);
        // The ParkCube under the bus holds the collider and road info. Boarding runs from DoorStep
        // at x 3 to Door at x 1.5, and getting off runs the same two points in reverse.
        GameObject parkCube = Obj("ParkCube", bus.transform);
        Add<Collider>(parkCube);
        BusRoadInfo roadInfo = Add<BusRoadInfo>(parkCube);
        Transform door = Obj("Door", bus.transform, 1.5f, 0, 2).transform;
        Transform doorStep = Obj("DoorStep", bus.transform, 3, 0, 2).transform;
        roadInfo.list = new[] { doorStep, door };
        roadInfo.getOffStartPath = new[] { door, doorStep };
        // A renderer with no materials, inactive, handed to the dashboard as its target
        // compartment.
        GameObject compartment = Mesh("Compartment", bus.transform).gameObject;
        compartment.SetActive(false);

        // The barrier car stands at (8, 0, 20) and uses the same car name and materials. Its
        // collider goes on the carBody renderer's object, found by name.
        GameObject barrier = Obj("BarrierCar", null, 8, 0, 20);
        PartyBus barrierBus = Add<PartyBus>(barrier);
        barrierBus.isBarrier = true;
        barrierBus.CarName = carName;
        barrierBus.body = body;
        barrierBus.wheel = wheel;
        barrierBus.bodyRenderList.Add(Mesh("carBody", barrier.transform, body));
        barrierBus.wheelRenderList.Add(Mesh("carWheels", barrier.transform, wheel));
        Add<Collider>(barrier.transform.Find("carBody").gameObject);

        // The rule gets the player's bus controller, the road info and a prefab loader on its own
        // object. The loader's only prefab is the Passenger asset.
        CarParkGameRule rule = Add<CarParkGameRule>(Obj("GameRule"));
        rule.userCar = car;
        rule.busRoadInfo = roadInfo;
        rule.peoplePrefabLoader = Add<PeoplePrefabLoader>(rule.gameObject);
        GameObject passenger = Host.NewAsset("Passenger");
        Add<DancePeople>(passenger);
        rule.peoplePrefabLoader.peoplePrefabs.Add(passenger.GetComponent<DancePeople>());
        // Two stops: Stop1 at z 0 and Stop2 at z 50.
        for (int s = 1; s <= 2; s++) rule.parkMissions.Add(Stop("Stop" + s, (s - 1) * 50));

        VehicleDetailControl dash = Add<VehicleDetailControl>(Obj("Dashboard"));
        rule.vehicleDetailControl = dash;
        Transform dashboard = dash.transform;
        dash.speedSlot = Slot("Speed", dashboard);
        dash.engineRmpSlot = Slot("Rpm", dashboard);
        // The chained assignment gives both the speed and rpm slots a maxSlot of 0.75.
        dash.speedSlot.maxSlot = dash.engineRmpSlot.maxSlot = 0.75f;
        dash.headLightNone = Bar("LightOff", dashboard).gameObject;
        dash.lowbeam = Bar("LowBeam", dashboard).gameObject;
        dash.highbeam = Bar("HighBeam", dashboard).gameObject;
        dash.headLightDash = Bar("LightIcon", dashboard).gameObject;
        // Both beam lights are children of the bus at local (0, 1, 3).
        dash.lowbeamLight = Add<Light>(Obj("LowBeamLight", bus.transform, 0, 1, 3));
        dash.highbeamLight = Add<Light>(Obj("HighBeamLight", bus.transform, 0, 1, 3));
        dash.leftTurnWarningAnimation = Blinker("LeftBlinker", dashboard);
        dash.rightTurnWarningAnimation = Blinker("RightBlinker", dashboard);
        dash.bothTurnWarningAnimation = Blinker("BothBlinker", dashboard);
        dash.vehicleSteeringWheel = Obj("SteeringWheel", dashboard).transform;
        dash.bodyMeshRendererList.Add(partyBus.bodyRenderList[0]);
        dash.targetCompartment = compartment.transform;
        dash.turnWarningAudioSource = Sound("TurnSound", dashboard, 0.5f);
        // Eight horns, Horn1 to Horn8, each with its own clip of length 1.
        dash.carHorns = Enumerable.Range(1, 8).Select(i => Sound("Horn" + i, dashboard, 1)).ToArray();
        dash.hornButton = Btn("HornDown", dashboard, dash.HornButtonDown);
        Btn("HornUp", dashboard, dash.HornButtonUP);
        // Each signal button passes its WarningFlag as an int to OnToggleWarning.
        Btn("LeftSignal", dashboard, () => dash.OnToggleWarning((int)WarningFlag.Left));
        Btn("RightSignal", dashboard, () => dash.OnToggleWarning((int)WarningFlag.Right));
        Btn("Hazard", dashboard, () => dash.OnToggleWarning((int)WarningFlag.Both));
        Btn("HeadLight", dashboard, dash.OnNextHeadLight);
        Btn("CockpitView", dashboard, () => dash.ToggleFirstCameraView(true));
        Btn("OutsideView", dashboard, () => dash.ToggleFirstCameraView(false));
        // Skip is a root button that calls the rule's Skip.
        Btn("Skip", null, rule.Skip);

        VehicleBrakeSound skid = Add<VehicleBrakeSound>(Obj("SkidSound"));
        skid.skidSound = Add<AudioSource>(skid.gameObject);
        skid.skidSound.clip = new AudioClip { name = "skid", length = 1 };
        // The skid sound has a minSkdValue of 0.2.
        skid.minSkdValue = 0.2f;
        SoundsStmosphere crowd = Add<SoundsStmosphere>(Obj("Crowd"));
        crowd.humanSounds = Sound("Voices", crowd.transform, 10);
        crowd.humanSounds.loop = true;
        crowd.humanSounds.Play(); // plays on awake
        // Set after Play, so the looping voices start silent.
        crowd.humanSounds.volume = 0;
        crowd.doorOpenHumanSoundVolume = 0.8f;
        crowd.soundVolumeLerpSpeed = 2;
        crowd.randomGetOnSoundInterval = new Vector2(0.5f, 1.5f);
        // Three get-on and three get-off sounds, each 0.5 long.
        for (int i = 1; i <= 3; i++)
        {
            crowd.getOnBusSounds.Add(Sound("GetOn" + i, crowd.transform, 0.5f));
            crowd.getOffBusSounds.Add(Sound("GetOff" + i, crowd.transform, 0.5f));
        }

        Add<TipCtrl>(Obj("Tips"));
        // GameObject.Find gets the Tips object made just above. These two tweens are not hidden.
        Tween(Label("Tip1", GameObject.Find("Tips").transform, "Park inside the lines").gameObject, "Tip1");
        Tween(Label("Tip2", GameObject.Find("Tips").transform, "Stop to let passengers on").gameObject, "Tip2");
        Add<WatchAdToSkipLevelControl>(Obj("SkipLevel"));
        // The two skip buttons are labels carrying a WatchAdButtonWithTwoStates.
        for (int i = 1; i <= 2; i++) Add<WatchAdButtonWithTwoStates>(Label("SkipButton" + i, GameObject.Find("SkipLevel").transform, "Skip level").gameObject);
        // Clicking RewardMultiply calls LevelRewardMultiply. The reward text and the animated
        // total, which starts at "1000", are root labels.
        RewardMoneyScript reward = Add<RewardMoneyScript>(Obj("RewardMultiply"));
        Add<Button>(reward.gameObject).onClick.AddListener(reward.LevelRewardMultiply);
        reward.showMoney = Label("RewardText", null);
        Tween(reward.showMoney.gameObject, "RewardPop");
        reward.Totaltext = Add<TextChangeAnimation>(Label("TotalMoney", null, "1000").gameObject);
        rule.rewardMoneyScript = reward;
        // The door labels start scaled to zero.
        Tween(Label("OpenBusDoor", null, "Front door open").gameObject, "OpenBusDoor", true);
        Tween(Label("OpenBackDoor", null, "Back door open").gameObject, "OpenBackDoor", true);

        SceneParts(bus);
    }

    static FrameImageAnimation Blinker(string name, Transform parent)
    {
        // The blinker holds the wheel1 and wheel2 icons as frames, and starts inactive on the
        // dashboard.
        FrameImageAnimation blink = Add<FrameImageAnimation>(Obj(name, parent));
        blink.image = Add<Image>(blink.gameObject);
        blink.frames = new[] { Icon("wheel1"), Icon("wheel2") };
        blink.gameObject.SetActive(false);
        return blink;
    }

    /// <summary>A stop under its own parent: park area, side and centre triggers, spots.</summary>
    static BusParkMission Stop(string name, float z)
    {
        // ParkArea is a child of a root named after the stop at z. The park area, mission and
        // positions all sit on ParkArea.
        GameObject area = Obj("ParkArea", Obj(name, null, 0, 0, z).transform);
        ParkArea park = Add<ParkArea>(area);
        BusParkMission mission = Add<BusParkMission>(area);
        PeoplePositions positions = Add<PeoplePositions>(area);
        mission.peoplePositions = positions;
        // Side triggers at x ±2 and z ±4 around the centre trigger. Direction is a plain marker 3
        // ahead.
        park.Sides = new[] { Trigger("SideLeft", area, -2, 0), Trigger("SideRight", area, 2, 0), Trigger("SideFront", area, 0, 4), Trigger("SideBack", area, 0, -4) };
        park.center = Trigger("Center", area, 0, 0);
        Obj("Direction", area.transform, 0, 0, 3);
        // Six boarding spots. x alternates 5 and 6 by i % 2, y is 2, and z runs from -3 to 2;
        // Spot3, for example, is at (6, 2, 0).
        for (int i = 0; i < 6; i++) positions.emptyGetInPosition.Add(Obj("Spot" + i, area.transform, 5 + i % 2, 2, -3 + i).transform);
        // The off spots are children of the stop's root, not of ParkArea, at x 8 and z -2, 0 and
        // 2.
        for (int i = 0; i < 3; i++) positions.getOffPosition.Add(Obj("OffSpot" + i, area.transform.parent, 8, 0, -2 + 2 * i).transform);
        return mission;
    }

    static ParkTriger Trigger(string name, GameObject area, float x, float z)
    {
        // Each trigger is its own child of the area, with a trigger collider and a ParkTriger.
        GameObject g = Obj(name, area.transform, x, 0, z);
        Add<Collider>(g).isTrigger = true;
        return Add<ParkTriger>(g);
    }

    /// <summary>One of each other in-game component.</summary>
    static void SceneParts(GameObject bus)
    {
        // Both triggers point their car field at the player's bus.
        Add<RideTriger>(Obj("RideTrigger")).car = bus;
        Add<GoUpTriger>(Obj("GoUpTrigger")).car = bus;
        // The trigger's target is the StopSign label, with layer name "Default" and keywords
        // "car".
        ObjectActiveTrigger active = Add<ObjectActiveTrigger>(Obj("ActiveTrigger"));
        active.targetObject = Label("StopSign", null, "Bus stop ahead").gameObject;
        active.targetLayerName = "Default";
        active.targetKeyWords = "car";
        GameObject station = Obj("Station", null, -6, 0, 0);
        // The station at (-6, 0, 0) holds StationDoor under Inner, and two door tweens named
        // "StationDoor" that start hidden.
        StationDoor stationDoor = Add<StationDoor>(Obj("StationDoor", Obj("Inner", station.transform).transform));
        stationDoor.doors = new[] { Tween(Obj("DoorLeft", station.transform), "StationDoor", true), Tween(Obj("DoorRight", station.transform), "StationDoor", true) };
        Add<SpecialArea>(Obj("Tunnel")).specialAreaName = "Tunnel";
        // The guard's target is a DancePeople on its own object. It walks two points at z 0 and z
        // 6 with a random interval between 1 and 3.
        SwatSimpleAi guard = Add<SwatSimpleAi>(Obj("Guard", null, -10, 0, 0));
        guard.targetPeople = Add<DancePeople>(guard.gameObject);
        guard.path.Add(Obj("GuardPointA", null, -10, 0, 0).transform);
        guard.path.Add(Obj("GuardPointB", null, -10, 0, 6).transform);
        guard.randomIntervalVector = new Vector2(1, 3);
        TransformTrack track = Add<TransformTrack>(Obj("Tracker"));
        // The tracker follows the bus's position and rotation, using its own transform for both.
        track.targetTrackPositionTransform = track.targetTrackRotationTransform = bus.transform;
        track.currentPositionTransform = track.currentRotationTransform = track.transform;
        track.trackPositionFlag = new Vector3(1, 0, 1);
        LampCull lamp = Add<LampCull>(Obj("Lamp"));
        lamp.light = Add<Projector>(lamp.gameObject);
        Add<SetParent>(Obj("Attached", Obj("Holder").transform));
        // The tree asset with its Leaves renderer becomes Replace's object for the placeholder at
        // (10, 5, 10).
        GameObject tree = Host.NewAsset("Tree");
        Mesh("Leaves", tree.transform);
        Add<Replace>(Obj("Placeholder", null, 10, 5, 10)).replaceObj = tree;
        // Three road points at z 10, 20 and 30 are chained 1 to 2 to 3. The last has no next, and
        // each gets a trigger collider.
        RoadPoint[] points = Enumerable.Range(1, 3).Select(i => Add<RoadPoint>(Obj("RoadPoint" + i, null, 0, 0, 10 * i))).ToArray();
        points[0].next = points[1];
        points[1].next = points[2];
        foreach (RoadPoint point in points) Add<Collider>(point.gameObject).isTrigger = true;
        Add<CameraRotate>(Obj("Rotator"));
        Add<CameraRotation>(Obj("OrbitCamera"));
        Add<ShowCarCameraInfo>(Obj("CarCameraInfo")).targetPosition = new Vector3(0, 2, -5);
        // Pai has a renderer with one material. Wireframe has a renderer on its own object and one
        // on a child.
        GameObject pai = Obj("Pai");
        Add<MeshRenderer>(pai).sharedMaterials = new[] { new Material { name = "pai" } };
        Add<Pai>(pai);
        GameObject wire = Obj("Wireframe");
        Add<MeshRenderer>(wire);
        Mesh("WireChild", wire.transform);
        Add<Wireframe>(wire);
    }
}
