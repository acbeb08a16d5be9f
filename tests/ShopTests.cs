/*
 * Drives the Garage menus and the shop panel that TopBar/RemoveAds opens. It checks item contents,
 * billing through SDKManager, the special offer, scene navigation, sound toggles, the back key,
 * the promo animation and page dots. Purchases stay unpaid until SDKManager.AnswerPaid(true) is
 * called, so the billing tests first show that an unpaid click changes nothing. Money is read from
 * User.money and the current scene from Application.loadedLevelName.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Game
{
    /// <summary>
    /// S is the shop panel's path and P the prefix for its children; O is the clone spawned under
    /// the special-offer loader.
    /// </summary>
    const string S = "WidgetManager/ShopPanel", P = S + "/";
    const string O = P + "SpecialOfferLoader/SpecialOfferItem(Clone)";
    static string Txt(string p) { return Get<Text>(p).text; }
    /// <summary>
    /// Counts scene objects by exact name, so clones are found however they are parented.
    /// </summary>
    static int Count(string n) { return Host.SceneObjects().Count(g => g.name == n); }
    /// <summary>
    /// Clicking RemoveAds in the Garage and waiting 20 frames opens the shop.
    /// </summary>
    static void OpenShop() { Open("Garage"); Run("click TopBar/RemoveAds", "frames 20"); }

    [Fact]
    public void ShopOpensFilledInOrderAndEachButtonBillsItsKey()
    {
        OpenShop();
        // Cash1's coins, shown coins and price texts are filled in that order from its item.
        Assert.Equal(new[] { "2000", "1500", "$0.99" }, new[] { Txt(P + "Cash1/Coins"), Txt(P + "Cash1/ShownCoins"), Txt(P + "Cash1/Price") });
        Assert.Equal("$49.99", Txt(P + "Cash6/Price"));
        Assert.Equal("paint", Get<Image>(P + "Cash2/Icon").sprite.name);
        // Only the last three cash items show the Hot badge.
        Assert.Equal(new[] { false, false, false, true, true, true }, Enumerable.Range(1, 6).Select(i => Find(P + "Cash" + i + "/Hot").activeSelf));
        int m = User.money;
        // An unpaid purchase logs its product key and leaves money unchanged.
        Run("click " + P + "Cash1");
        Assert.Equal(m, User.money);
        Assert.True(Logged("Billing com.game.cash1: not paid"));
        // Once paid, Cash2 adds 5000 and opens an interstitial. Cash6 then adds 250000 more,
        // bringing the total to 255000, and the interstitial is no longer reported open.
        SDKManager.Instance().AnswerPaid(true);
        Run("click " + P + "Cash2");
        Assert.Equal(m + 5000, User.money);
        Assert.True(SDKManager.Instance().isAdmobInterstitialOpen);
        Run("click " + P + "Cash6");
        Assert.Equal(m + 255000, User.money);
        Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SpecialOfferSitsInItsLoaderAndIsBoughtOnce()
    {
        OpenShop();
        var l = Get<SpecialOfferLoader>(P + "SpecialOfferLoader");
        // Init spawns exactly one offer item, centred in the loader with a 300 by 120 rect, and
        // the loader's own image is fully transparent.
        l.Init();
        Assert.Equal(1, Count("SpecialOfferItem(Clone)"));
        var r = (RectTransform)Find(O).transform;
        Assert.Equal(Vector3.zero, r.localPosition);
        Assert.Equal(new Vector2(300, 120), r.rect.size);
        Assert.Equal(0, Get<Image>(P + "SpecialOfferLoader").color.a);
        int m = User.money;
        // An unpaid buy keeps the item; a paid one adds 20000 and removes it.
        Run("click " + O + "/Buy", "frames 1");
        Assert.True(Logged("Billing com.game.specialoffer: not paid"));
        Assert.Equal(m, User.money);
        Assert.Equal(1, Count("SpecialOfferItem(Clone)"));
        SDKManager.Instance().AnswerPaid(true);
        Run("click " + O + "/Buy", "frames 1");
        Assert.Equal(m + 20000, User.money);
        Assert.Equal(0, Count("SpecialOfferItem(Clone)"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ShopBackReturnsToTheLastScene()
    {
        Open("Garage", 121);
        ModeInfo.GetSington().isFreeMode = true;
        // After Play in free mode and 61 frames, ShopBack loads Loading, which moves on to Garage
        // after 60 frames.
        Run("click Play", "frames 61", "click TopBar/RemoveAds", "frames 20", "click " + P + "ShopBack", "frames 1");
        Assert.Equal("Loading", Application.loadedLevelName);
        Run("frames 60");
        Assert.Equal("Garage", Application.loadedLevelName);
        // When the shop is opened in the Garage, ShopBack stays in the Garage even after 100
        // frames.
        Run("click TopBar/RemoveAds", "frames 20", "click " + P + "ShopBack", "frames 100");
        Assert.Equal("Garage", Application.loadedLevelName);
        int m = User.money;
        // GainCoin credits the amount at once and plays the buy sound; 21 frames later the scene
        // is ingameDay.
        Get<Shop>(S).GainCoin(300);
        Assert.Equal(m + 300, User.money);
        Assert.True(Get<AudioSource>("MasterAudio/Buy").isPlaying);
        Run("frames 21");
        Assert.Equal("ingameDay", Application.loadedLevelName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RemoveAdsOpensTheShopWhileAdsAreOn()
    {
        OpenShop();
        // While ads are on, RemoveAds shows ShopOpen in the Garage and ShopComment in ingameDay,
        // and each click logs an analytics event naming the scene.
        Assert.True(Shown(P + "ShopOpen"));
        Assert.False(Shown(P + "ShopComment"));
        Assert.True(Logged("Analytics event: >>Scene:Garage>>RemoveAds"));
        Open("ingameDay");
        Run("click TopBar/RemoveAds", "frames 20");
        Assert.True(Shown(P + "ShopComment"));
        Assert.Equal(Color.white, Get<Image>("TopBar/RemoveAds").color);
        // With interstitials closed for good, the button turns half grey and the shop stays
        // closed, but the click is still logged.
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        Open("Garage");
        Host.Log.Clear();
        Run("click TopBar/RemoveAds", "frames 1");
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Get<Image>("TopBar/RemoveAds").color);
        Assert.False(Find(S).activeSelf);
        Assert.True(Logged("Analytics event: >>Scene:Garage>>RemoveAds"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SoundTogglesFollowAndSetSavedVolumes()
    {
        // Both saved volumes start at 0, so both toggles start off and the buy sound plays at
        // volume 0.
        PersistentAudioSettings.MixerVolume = PersistentAudioSettings.MusicVolume = 0;
        Open("Garage");
        Assert.False(Get<Toggle>("Settings/Sound").isOn || Get<Toggle>("Settings/Music").isOn);
        Get<Shop>(S).GainCoin(1);
        Assert.Equal(0, Get<AudioSource>("MasterAudio/Buy").volume);
        // One click on each toggle sets its saved volume to 1, which the next buy sound follows; a
        // second click sets both back to 0.
        Run("click Settings/Sound", "click Settings/Music");
        Assert.Equal(1, PersistentAudioSettings.MixerVolume);
        Assert.Equal(1, PersistentAudioSettings.MusicVolume);
        Get<Shop>(S).GainCoin(1);
        Assert.Equal(1, Get<AudioSource>("MasterAudio/Buy").volume);
        Run("click Settings/Sound", "click Settings/Music");
        Assert.Equal(0, PersistentAudioSettings.MixerVolume + PersistentAudioSettings.MusicVolume);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void HelpShowsAndLeadsToCoverOrLevelSelect()
    {
        // ShowGarageTip set to 1 makes Help appear; HelpBack leads to Cover and HelpLevel to
        // LevelSelect after 121 frames.
        PlayerPrefs.SetInt("ShowGarageTip", 1);
        Open("Garage", 20);
        Assert.True(Shown("Canvas/Help"));
        Run("click Canvas/Help/HelpBack", "frames 121");
        Assert.Equal("Cover", Application.loadedLevelName);
        Open("Garage", 20);
        Run("click Canvas/Help/HelpLevel", "frames 121");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BackKeyOpensOneExitDialogInTheGarageOnly()
    {
        Open("Garage");
        // Three Escapes create only one ExitGame and one interstitial log line. Escape in Loading
        // and in ingameDay creates none and shows no further ad.
        Run("key Escape", "frames 1", "key Escape", "frames 1", "key Escape", "frames 1");
        Assert.Equal(1, Count("ExitGame"));
        Assert.Single(Host.Log, l => l.Contains("Interstitial ad"));
        foreach (string s in new[] { "Loading", "ingameDay" })
        {
            Open(s);
            Run("key Escape", "frames 1");
            Assert.Equal(0, Count("ExitGame"));
        }
        Assert.Single(Host.Log, l => l.Contains("Interstitial ad"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void HundredthBackPressUnlocksAll()
    {
        Open("Garage");
        int m = User.money;
        // 99 presses change nothing; the 100th sets money to 999999999 and unlocks levels 1 to 40.
        for (int i = 0; i < 99; i++) Run("key Escape", "frames 1");
        Assert.Equal(m, User.money);
        Assert.False(Main.Sington().GetNowLevelData(40).isunlcok);
        Run("key Escape", "frames 1");
        Assert.Equal(999999999, User.money);
        Assert.True(Enumerable.Range(1, 40).All(i => Main.Sington().GetNowLevelData(i).isunlcok));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PromoAnimationPlaysOnItsCycle()
    {
        Open("Garage", 2);
        var a = Get<PromotSystem.UiAnimation>("Canvas/MoreGame/Promo");
        Assert.True(a.isPlaying);
        Assert.False(Find("Canvas/MoreGame/NoPromo").activeSelf);
        // With Promo scaled to zero it has stopped playing after 80 frames yet is still shown, and
        // it plays again within 180 more.
        Find("Canvas/MoreGame/Promo").transform.localScale = Vector3.zero;
        Run("frames 80");
        Assert.False(a.isPlaying);
        Assert.True(Shown("Canvas/MoreGame/Promo"));
        Run("frames 180");
        Assert.True(a.isPlaying);
        // Disabling the promo manager swaps Promo for NoPromo on the next frame.
        PromotSystem.PromotSystemManagers.Instance().enablePromot = false;
        Run("frames 1");
        Assert.False(Find("Canvas/MoreGame/Promo").activeSelf);
        Assert.True(Find("Canvas/MoreGame/NoPromo").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PageDotsFollowThePage()
    {
        Open("Garage", 2);
        // The dot whose index equals nowPage shows wheel1 and the others show paint; nowPage 2
        // lights the third dot.
        string D(int i) { return Get<Image>("Canvas/PageDots/point" + i).sprite.name; }
        Assert.Equal(3, Find("Canvas/PageDots").transform.childCount);
        Assert.Equal(new[] { "wheel1", "paint", "paint" }, new[] { D(0), D(1), D(2) });
        Run("set Canvas/Pages nowPage 2", "frames 1");
        Assert.Equal(new[] { "paint", "paint", "wheel1" }, new[] { D(0), D(1), D(2) });
        Run("set Canvas/Pages maxPage 2", "set Canvas/Pages nowPage 1");
        // Creat rebuilds the dots from maxPage, leaving two here.
        Get<PagePoint1>("Canvas/PageDots").Creat();
        Run("frames 1");
        Assert.Equal(2, Find("Canvas/PageDots").transform.childCount);
        Assert.Equal(new[] { "paint", "wheel1" }, new[] { D(0), D(1) });
        Assert.Empty(Host.Exceptions);
    }
}
