/*
 * Drives the garage scene through taps, scroller drags and direct calls, and checks car browsing,
 * cash and real-money purchases, upgrades, paint and wheel choices, tips and scene changes. The
 * helpers read the Garage singleton, its eight car show objects, texts and fills by path, and the
 * active cells of the EnhancedScroller lists. Purchases are judged by User.money, which starts at
 * 5000, and by the unlock flags on the car records; real-money buys go through SDKManager, whose
 * billing answer can be set to paid. Most tests end by asserting that the host logged no
 * exception.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Game
{
    static Garage G { get { return Garage.GetSington(); } }
    static string T(string p) { return Get<Text>(p).text; }
    /// <summary>
    /// Reads the fill of the ImageSlot's slotImage, not of an Image on the object itself.
    /// </summary>
    static float Fill(string p) { return Get<ImageSlot>(p).slotImage.fillAmount; }
    static string Tex(int car) { return G.carShows[car].GetComponent<PartyBus>().body.GetTexture("_MainTex").name; }
    /// <summary>
    /// Index i counts the scroller's active cell views, not the data; here cell 3 holds the item
    /// the scroller rests on and cells 2 and 4 its neighbours.
    /// </summary>
    static GameObject Cell(string s, int i) { return Get<EnhancedUI.EnhancedScroller.EnhancedScroller>(s).activeCellViews[i].gameObject; }
    /// <summary>
    /// Indexes of the active car show objects; exactly one is expected at a time.
    /// </summary>
    static int[] Active() { return Enumerable.Range(0, 8).Where(i => G.carShows[i].activeSelf).ToArray(); }
    static ItemBuyButton Item(string s, int i) { return Cell(s, i).GetComponent<ItemBuyButton>(); }
    /// <summary>
    /// Unity names an instantiated copy after its prefab with (Clone) appended, so this finds a
    /// spawned garage tip.
    /// </summary>
    static bool Tip() { return Host.SceneObjects().Any(o => o.name == "Garage_Tip(Clone)"); }
    static string Msg(string dialog) { return Find(dialog + "/Message").GetComponent<Text>().text; }

    [Fact]
    public void OpeningShowsCurrentCarTipAndDaily()
    {
        Open("Garage");
        Assert.Equal(8, G.cars.Count);
        Assert.Equal(8, Find("BusSpace").transform.childCount);
        Assert.Equal(new[] { 0 }, Active());
        Assert.Equal("$0.99", T("CarRealPrice"));
        Assert.Equal("300", T("UpgradePrice"));
        Assert.Equal("$1.99", T("FullyUpgradePrice"));
        // Car 0 shows speed 85 on a bar scaled to 110 and handling at 0.75; at level 0 the level
        // bar is empty.
        Assert.Equal(85f / 110, Fill("SpeedBar"), 3);
        Assert.Equal(0.75f, Fill("HandlingBar"), 3);
        Assert.Equal(0f, Fill("LevelBar"));
        Assert.Equal("0", T("StarCount"));
        Assert.True(Shown("UnlockStarTip"));
        Assert.False(Shown("CarLock"));
        // The tip appears within 60 frames, and the daily panel only between frames 60 and 120.
        Run("frames 60");
        Assert.False(Find("WidgetManager/DailyPanel").activeSelf);
        Assert.True(Tip());
        Run("frames 60");
        Assert.True(Find("WidgetManager/DailyPanel").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LaterVisitsSkipTipDailyAndStarTip()
    {
        // A first full visit of 121 frames shows the tip and daily panel, so the second visit
        // skips both.
        Open("Garage", 121);
        User.unlockStarsNumber = 0;
        User.nowcar = "car3";
        Open("Garage", 121);
        // nowcar car3 opens on show index 2, priced 4000.
        Assert.Equal(new[] { 2 }, Active());
        Assert.Equal("4000", T("CarPrice"));
        Assert.False(Tip());
        Assert.False(Find("WidgetManager/DailyPanel").activeSelf);
        Assert.False(Find("UnlockStarTip").activeSelf);
        Assert.True(Find("FreeModeTip").activeSelf);
        // With ShowGarageTip deleted but FirstPurchaseDone set to 1 the tip still stays away.
        PlayerPrefs.DeleteKey("ShowGarageTip");
        PlayerPrefs.SetInt("FirstPurchaseDone", 1);
        Open("Garage", 61);
        Assert.False(Tip());
    }

    [Fact]
    public void BrowsingShowsCarAndLock()
    {
        Open("Garage");
        // Index 6 is a gift car: locked, with a claim button instead of a cash buy or real price,
        // priced 12000 with 900 per upgrade and speed 115 of 140.
        Run("drag CarScroller 6", "frames 20");
        Assert.Equal(new[] { 6 }, Active());
        Assert.Equal("car7_paint1", Item("PaintScroller", 3).data.Key);
        Assert.Equal("12000", T("CarPrice"));
        Assert.Equal("900", T("UpgradePrice"));
        Assert.Equal(115f / 140, Fill("SpeedBar"), 3);
        Assert.True(Shown("CarLock"));
        Assert.True(Shown("CarLock/ClaimCar"));
        Assert.False(Shown("CarRealPrice"));
        Assert.False(Find("CarLock/CashBuy").activeSelf);
        // Index 1 sells for cash or $1.99 and has no claim button; index 0 is owned, so no lock
        // shows.
        Run("drag CarScroller 1", "frames 20");
        Assert.Equal("$1.99", T("CarRealPrice"));
        Assert.False(Find("CarLock/ClaimCar").activeSelf);
        Assert.True(Shown("CarLock/CashBuy") && Shown("CarLock/RealMoneyBuy"));
        Run("drag CarScroller 0", "frames 20");
        Assert.False(Shown("CarLock"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CashBuyUnlocksOrPromptsShop()
    {
        Open("Garage");
        // Car index 1 costs 2000: 5000 - 2000 = 3000.
        Run("drag CarScroller 1", "frames 20", "click CarLock/CashBuy", "frames 20");
        Assert.Equal(3000, User.money);
        Assert.True(G.cars[1].isunlcok);
        Assert.False(Shown("CarLock"));
        // Car index 2 costs 4000, more than the 3000 left, so money and lock stay and the dialog
        // offers the shop.
        Run("drag CarScroller 2", "frames 20", "click CarLock/CashBuy");
        Assert.Equal(3000, User.money);
        Assert.False(G.cars[2].isunlcok);
        Assert.StartsWith("Not enough cash!", Msg("InfoWindows"));
        Run("click InfoWindows/Yes", "frames 20");
        Assert.True(Find("WidgetManager/ShopPanel").activeSelf);
        Assert.True(Shown("ShopOpen"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void UpgradeWithCash()
    {
        Open("Garage");
        // The first upgrade costs 300 (5000 to 4700), fills the level bar to 1 of 5 and raises
        // speed from 85 to 90 of 110.
        Run("click UpgradeTab", "click UpgradePanel/Upgrade", "frames 20");
        Assert.Equal(4700, User.money);
        Assert.Equal(1, G.cars[0].currentLevel);
        Assert.Equal(0.2f, Fill("LevelBar"), 3);
        Assert.Equal(90f / 110, Fill("SpeedBar"), 3);
        Assert.True(Shown("UpgradePanel"));
        // Four more upgrades fill the level bar at level 5, after which the upgrade panel hides.
        for (int i = 0; i < 4; i++) Run("click UpgradePanel/Upgrade");
        Run("frames 20");
        Assert.Equal(5, G.cars[0].currentLevel);
        Assert.False(Shown("UpgradePanel"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void UpgradeWithTooLittleCashPrompts()
    {
        Open("Garage");
        User.money = 100;
        // At 100 cash the 300 upgrade is refused with no change.
        Run("click UpgradePanel/Upgrade");
        Assert.Equal(100, User.money);
        Assert.Equal(0, G.cars[0].currentLevel);
        Assert.StartsWith("Not enough cash!", Msg("InfoWindows"));
    }

    [Fact]
    public void RealMoneyUnpaidChangesNothing()
    {
        Open("Garage");
        // Without a paid answer billing reports not paid: two requests are logged, for car1's
        // upgrade and for car2, and the BuySucceeded message sent by hand changes nothing.
        Run("click FullyUpgrade", "drag CarScroller 1", "frames 20", "click RealMoneyBuy", "click FullyUpgrade", "send Garage BuySucceeded");
        Assert.Equal(2, Host.Log.Count(l => l.StartsWith("Billing")));
        Assert.True(Logged("Billing com.game.car1.upgrade: not paid"));
        Assert.True(Logged("Billing com.game.car2: not paid"));
        Assert.False(G.cars[1].isunlcok);
        Assert.Equal(0, G.cars[0].currentLevel);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RealMoneyPaidUnlocksOrUpgrades()
    {
        Open("Garage");
        SDKManager.Instance().AnswerPaid(true);
        Run("click FullyUpgrade", "drag CarScroller 1", "frames 20", "click RealMoneyBuy", "frames 20");
        // A paid full upgrade raises car 0 by one level, and a paid car unlock also unlocks every
        // paint and wheel of that car.
        Assert.Equal(1, G.cars[0].currentLevel);
        Assert.True(G.cars[1].isunlcok);
        Assert.True(G.cars[1].paint_list.All(p => p.isunlcok) && G.cars[1].wheel_list.All(w => w.isunlcok));
        Assert.False(Shown("CarLock"));
        // FullyUpgrade now acts on the newly unlocked car at index 1.
        Run("click FullyUpgrade");
        Assert.Equal(1, G.cars[1].currentLevel);
    }

    [Fact]
    public void PaintTapBuysAndApplies()
    {
        Open("Garage");
        Run("click PaintTab");
        Assert.Equal("car1_paint1", Item("PaintScroller", 3).data.Key);
        // car1's second paint costs 500; buying it makes it current and puts its blue texture on
        // the show car.
        Run("drag PaintScroller 1");
        Assert.Equal("500", T("WatchAdToUnlockItem/Price"));
        Run("click WatchAdToUnlockItem/Buy", "frames 1");
        Assert.Equal(4500, User.money);
        Assert.True(G.cars[0].paint_list[1].isunlcok);
        Assert.False(Cell("PaintScroller", 3).transform.Find("Lock").gameObject.activeSelf);
        Assert.Equal("car1_paint2", G.GetNowCar().nowpaint.Key);
        Assert.Equal("blue", Tex(0));
        // Tapping the owned first paint applies red at once.
        Commands.Click(Cell("PaintScroller", 2));
        Assert.Equal("red", Tex(0));
        // The second wheel costs 800 (4500 to 3700) and brings the wheel_b texture.
        Run("click WheelTab", "drag WheelScroller 1", "click WatchAdToUnlockItem/Buy");
        Assert.Equal(3700, User.money);
        Assert.Equal("car1_wheel2", G.GetNowCar().nowwheel.Key);
        Assert.Equal("wheel_b", G.carShows[0].GetComponent<PartyBus>().wheel.GetTexture("_MainTex").name);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LockedPreviewRevertsOnPlayToTheLastBought()
    {
        Open("Garage");
        Run("click PaintTab");
        // Tapping a locked paint previews it while temppaint stays on the last owned paint, and
        // Play restores that paint.
        Commands.Click(Cell("PaintScroller", 4));
        Assert.Equal("blue", Tex(0));
        Assert.Equal("car1_paint1", G.GetNowCar().temppaint.Key);
        Run("click Play");
        Assert.Equal("car1_paint1", G.GetNowCar().nowpaint.Key);
        Assert.Equal("red", Tex(0));
        // Buys paint 2, previews locked paint 3, buys wheel 2 and plays: the body goes back to
        // blue, the last bought paint.
        Run("drag PaintScroller 1", "frames 1", "click WatchAdToUnlockItem/Buy", "frames 1", "drag PaintScroller 2", "frames 1");
        Run("click WheelTab", "drag WheelScroller 1", "frames 1", "click WatchAdToUnlockItem/Buy", "frames 1", "click Play");
        Assert.Equal("blue", Tex(0));
        Assert.Equal("car1_wheel2", G.GetNowCar().tempwheel.Key);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LockedPaintWithTooLittleCashOrNoAd()
    {
        Open("Garage");
        User.money = 100;
        Run("click PaintTab");
        Commands.Click(Cell("PaintScroller", 4));
        // With 100 cash the locked paint's buy is refused; Yes on the dialog opens the shop.
        Run("click WatchAdToUnlockItem/Buy", "frames 1");
        Assert.Equal(100, User.money);
        Assert.False(G.cars[0].paint_list[1].isunlcok);
        Assert.StartsWith("Not enough cash!", Msg("InfoWindows"));
        Run("click InfoWindows/Yes", "frames 20");
        Assert.True(Find("WidgetManager/ShopPanel").activeSelf);
        Assert.True(Shown("ShopOpen"));
        Commands.Click(Cell("PaintScroller", 4));
        // With no ad to show, WatchAd reports noAdsAvailable and temppaint keeps the owned paint.
        Run("frames 1", "click WatchAdToUnlockItem/WatchAd");
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, Msg("InfoWindows"));
        Assert.Equal("car1_paint1", G.GetNowCar().temppaint.Key);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PlaySavesCarAndOpensLevelSelect()
    {
        Open("Garage");
        // Play saves the chosen car as nowcar even while it is locked, and the next visit shows it
        // with its lock.
        Run("drag CarScroller 1", "frames 20", "click Play");
        Assert.Equal("car2", User.nowcar);
        Open("Garage", 20);
        Assert.True(Shown("CarLock"));
        // After a cash buy, Play opens the level select panel.
        Run("click CashBuy", "click Play");
        Assert.Equal("car2", User.nowcar);
        Assert.True(Find("WidgetManager/LevelSelectPanel").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PlayInFreeModeLoadsDayLevel()
    {
        Open("Garage");
        User.nowlevel = 5;
        ModeInfo.GetSington().isFreeMode = true;
        // In free mode Play resets the level to 1 and passes through the Loading scene, reaching
        // ingameDay within 60 frames.
        Run("click Play", "frames 1");
        Assert.Equal(1, User.nowlevel);
        Assert.Equal("Loading", Application.loadedLevelName);
        Run("frames 60");
        Assert.Equal("ingameDay", Application.loadedLevelName);
    }

    [Fact]
    public void GiftCarClaimAndReward()
    {
        Open("Garage");
        // Claim on the gift car opens the first-purchase panel; the reward call unlocks cars 6 and
        // 7 but not car 5.
        Run("drag CarScroller 6", "frames 20", "click ClaimCar");
        Assert.True(Find("WidgetManager/FirstPuechasePanel").activeSelf);
        G.firstPurchaseReward();
        Run("frames 20");
        Assert.True(G.cars[6].isunlcok && G.cars[7].isunlcok);
        Assert.False(G.cars[5].isunlcok);
        Assert.False(Shown("CarLock"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BackGoesToCover()
    {
        Open("Garage");
        // The switch to Cover comes after frame 118 and by frame 121.
        Run("click Back", "frames 118");
        Assert.Equal("Garage", Application.loadedLevelName);
        Run("frames 3");
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}
