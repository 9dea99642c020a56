/*
 * Drives the menu scene through Host as a new player each time: the daily bonus and its streak,
 * settings, store, help, the play buttons and sharing. Results are checked through visible
 * objects, saved keys and the log. Most tests open the menu with today's bonus already given, so
 * the popup stays out of the way. The bonus tests load the scene themselves or save a chosen last
 * date first.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact] // The first opening of a day shows the bonus, a second opening the menu
    public void MenuOpensOnceTodaysBonusIsGivenAndSchedulesItsAd()
    {
        // After DeleteAll no bonus date is saved, so DailyBonusManager.Awake finds it isn't today,
        // starts day 1 and shows the popup.
        Host.Load("MenuNew");
        Assert.True(DailyBonusManager.obj.dailyBonusPopup.activeInHierarchy);
        Assert.False(Menu.obj.mpage.activeInHierarchy);
        // The first load saved today's date, so Awake returns early: dailyBonusON keeps its false
        // default, and the popup stays hidden as Host creates it.
        Host.Load("MenuNew");
        Assert.False(DailyBonusManager.obj.dailyBonusON || DailyBonusManager.obj.dailyBonusPopup.activeInHierarchy);
        Assert.True(Menu.obj.mpage.activeInHierarchy);
        Assert.False(Menu.obj.setpage.activeInHierarchy || Menu.obj.storepage.activeInHierarchy || Menu.obj.loading.activeInHierarchy);
        // 2.9 s rounds to 186 frames and 0.1 s to 6 more; 192 frames of 1/64 s are exactly 3 s
        // with no float error, which pins the menu ad at 3 s after load.
        Run("wait 2.9");
        Assert.DoesNotContain("interstitial", Log);
        Run("wait 0.1");
        Assert.Contains("interstitial on Menu", Log);
    }

    [Fact]
    public void ClaimingTheFirstBonusPaysDayOneAndShowsTheMenu()
    {
        Host.Load("MenuNew");
        Run("ClaimButtonClick");
        // Day 1 pays the first of Host's dailyCoins, 100.
        Assert.Equal(100, GameManager.GetAvailableCash());
        Assert.Contains("Toast: 100 Cash Added Successfully", Log);
        Assert.False(DailyBonusManager.obj.dailyBonusPopup.activeInHierarchy);
        Assert.True(Menu.obj.mpage.activeInHierarchy);
    }

    [Theory] // Yesterday's day 6 goes on to day 7; a missed day starts again at day 1
    [InlineData(-1, 6, 1000)]
    [InlineData(-2, 6, 100)]
    public void TheStreakDecidesTheBonus(int lastBonusDaysAgo, int lastBonusDay, int paid)
    {
        // Saved before the menu loads, because Awake reads the streak then: yesterday's day 6
        // becomes day 7, whose value is the last dailyCoins entry, 1000; a last bonus two days
        // back starts again at day 1, worth 100.
        PlayerPrefs.SetInt("DailyBonusDay", lastBonusDay);
        OpenMenu(System.DateTime.Today.AddDays(lastBonusDaysAgo).ToString("yyyy-MM-dd"));
        Run("ClaimButtonClick");
        Assert.Equal(paid, GameManager.GetAvailableCash());
    }

    [Fact]
    public void SoundTogglesOnTheSettingsPageAndIsSaved()
    {
        OpenMenu();
        // Audio_Click flips the sound from its default on to off.
        Run("OnSettingsClick", "Audio_Click");
        Assert.True(Menu.obj.setpage.activeInHierarchy);
        Assert.False(Menu.obj.mpage.activeInHierarchy);
        Assert.Equal("SOUND-OFF", Menu.obj.audiotxt.text);
        Assert.Same(Menu.obj.soundOFF, Menu.obj.sound.sprite);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("UltraRampAudioSet"));
        Run("Audio_Click");
        Assert.Equal("SOUND-ON", Menu.obj.audiotxt.text);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void StoreShowsCachedPricesAndAnUnpaidPurchaseGrantsNothing()
    {
        OpenMenu();
        // Prices are cached under each product's id; none is saved for no-ads, so its label reads
        // BUY.
        PlayerPrefs.SetString(AdsManager.Instance.productIds[1].id, "$1.99");
        Run("StoreClick", "NoAdsClick", "Onunlockallclick");
        Assert.True(Menu.obj.storepage.activeInHierarchy);
        Assert.False(Menu.obj.mpage.activeInHierarchy);
        Assert.Equal("BUY", Menu.obj.noadscosttext.text);
        Assert.Equal("$1.99", Menu.obj.unlockallcosttext.text);
        // The toast comes from Purchaser.BuyProductID's failed branch, which returns before either
        // key is saved.
        Assert.False(PlayerPrefs.HasKey("UltraRampNoAds") || PlayerPrefs.HasKey("UltraRampUnlockAll"));
        Assert.Contains("Toast: Purchase failed", Log);
    }

    [Fact]
    public void HelpOpensAndHomeClosesItAndTheThemes()
    {
        OpenMenu();
        Run("OnHelpClick");
        Assert.True(Menu.obj.helppage.activeInHierarchy);
        Run("ThemeSelectionOn", "OnHomeClick");
        Assert.False(Menu.obj.helppage.activeInHierarchy || Menu.obj.ThemeSelection.activeInHierarchy);
        Assert.True(Menu.obj.mpage.activeInHierarchy);
    }

    [Fact]
    public void PlayAndThemeButtonsLoadTheirRaces()
    {
        OpenMenu();
        Run("OnPlayClick");
        Assert.True(Menu.obj.loading.activeInHierarchy);
        Assert.Equal("MenuNew", Scene);
        // 0.05 s rounds to 3 frames, and the race scene is expected within them.
        Run("wait 0.05");
        Assert.Equal("URGame_Night", Scene);
        OpenMenu();
        Run("ThemeSelectionOn", "CityThemeButton");
        Assert.Equal("URGame", Scene);
    }

    [Fact]
    public void MoreGamesShareAndKeyS()
    {
        OpenMenu();
        Run("OnMoreGamesClick", "MenuFbShare", "key S");
        Assert.Contains("Open URL " + AdsManager.Instance.moreGamesUrl, Log);
        // The stub records each setter call on the intent and logs them at startActivity, under
        // the class name that GetStatic builds with ".currentActivity".
        Assert.Contains("currentActivity.startActivity: setAction(android.content.Intent.ACTION_SEND) setType(text/plain) " +
            "setPackage(com.facebook.katana) putExtra(android.content.Intent.EXTRA_SUBJECT, MegaRamp Racing)", Log);
        Assert.Contains("SSSSS", Log);
    }
}
