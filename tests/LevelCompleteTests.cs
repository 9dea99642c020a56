/*
 * Plays the race scene's flows through Host: result screen, rewards, rate and share popups, pause,
 * shop, purchases and other-games page. Each test starts in a fresh race, from Race() or from the
 * menu, and checks cash, saved keys, visible objects and the console log. Timing comes from Host's
 * 1/64 s frames: each tap runs one frame and "wait S" runs S×64 frames, rounded. A timed step is
 * therefore asserted by the frame counts on either side of it.
 */
using UnityEngine;
using Xunit;

public class LevelCompleteTests : GameTest
{
    [Fact]
    public void RaceStartsWithTheResultHiddenAndLoadingGoneAfterASecond()
    {
        OpenMenu();
        // The tap runs one frame, and Host swaps in URGame at the end of it, so LevelComplete.obj
        // already names the new scene's script.
        Run("CityThemeButton");
        LevelComplete screen = LevelComplete.obj;
        Assert.False(screen.LCPage.activeInHierarchy);
        Assert.True(screen.loading.activeInHierarchy);
        Assert.Equal("URGame", Menu.loadedlevelname);
        // 64 frames: the overlay is gone within a second of the race scene loading.
        Run("wait 1");
        Assert.False(screen.loading.activeInHierarchy);
    }

    [Fact]
    public void ClosingTheRewardPopupPaysCountsAndSchedulesTheAd()
    {
        LevelComplete screen = Race();
        // Looked up before the popup closes because GameObject.Find skips inactive objects, and
        // the music is expected to be hidden afterwards.
        GameObject music = GameObject.Find("BGMusic");
        Run("ShowLCPage");
        Assert.True(screen.rewardpage.activeInHierarchy);
        Run("REwardPop_Close");
        Assert.False(screen.rewardpage.activeInHierarchy);
        Assert.True(screen.LCPage.activeInHierarchy);
        // No cash is saved at the start, so the 800 is what closing the popup pays.
        Assert.Equal(800, GameManager.GetAvailableCash());
        Assert.Equal("800", screen.availablecash.text);
        Assert.Equal(1, PlayerPrefs.GetInt("StuntUltraCOunt"));
        Assert.False(music.activeInHierarchy || RVehicleStarter.obj.mobilecontrols.activeInHierarchy);
        Assert.Contains("GameAnalytics progression event Complete", Log);
        Run("wait 1");
        // The placement is ReachedPage.LevelComplete's enum name, which AdsManager hands to the ad
        // network; the ad logs within 65 frames of the close.
        Assert.Contains("interstitial on LevelComplete", Log);
    }

    [Fact]
    public void RewardedVideosPayAndAUsedDoubleRewardStaysDisabled()
    {
        LevelComplete screen = Race();
        // The stub ad network finishes each rewarded video inside the call, so the pay lands in
        // the tap's own frame; Host lets OnApplicationFocus be tapped although it is not public.
        Run("ShowLCPage", "REwardPop_Close", "Reward2X", "OnApplicationFocus", "wait 0.5");
        // 1600 is the 800 from closing the popup plus another 800.
        Assert.Equal(1600, GameManager.GetAvailableCash());
        Assert.Equal("1600", screen.availablecash.text);
        Assert.False(screen.doublereward.interactable);
        Run("FreeCashClick");
        // AdsManager.ShowRewardedVideo pays freeCash for RewardType.Coins.
        Assert.Equal(1600 + AdsManager.Instance.freeCash, GameManager.GetAvailableCash());
    }

    [Fact]
    public void RetryAndNextWithNoMatchingLevelLoadARaceAtOnce()
    {
        LevelComplete screen = Race();
        Run("OnRetryClick");
        // The first argument is read before the assignment, so this compares the old script with
        // the new one and keeps the new one in screen for the next step.
        Assert.NotSame(screen, screen = LevelComplete.obj);
        Run("OnNextClick");
        Assert.NotSame(screen, LevelComplete.obj);
        // Either race scene is accepted.
        Assert.Contains(Scene, new[] { "URGame_Night", "URGame_Day" });
    }

    [Fact]
    public void NextOnARateLevelAsksForARatingThenMovesOn()
    {
        LevelComplete screen = Race();
        // 5, the first rate level; no share level is 5.
        PlayerPrefs.SetInt("StuntUltraCOunt", AdsManager.Instance.rateLevels[0]);
        // The tap's frame plus round(2.9×64) = 186 frames is 187/64 ≈ 2.92 s, just short of 3 s;
        // the 6 more frames below reach 193/64 ≈ 3.02 s, when the popup is expected.
        Run("OnNextClick", "wait 2.9");
        Assert.False(screen.ratepopup.activeInHierarchy);
        Run("wait 0.1");
        Assert.True(screen.ratepopup.activeInHierarchy);
        Assert.Equal(AdsManager.Instance.rateMessage, screen.ratetext.text);
        Run("OnRateClickOnPopup");
        Assert.Contains("Open URL " + AdsManager.Instance.storeUrl, Log);
        // AdsManager.RateGame opens storeUrl and saves UltraRampRated as 1, which is what IsRated
        // reads.
        Assert.True(AdsManager.Instance.IsRated);
        Assert.NotSame(screen, LevelComplete.obj);
    }

    [Fact]
    public void ARatedGameGoesStraightOnFromARateLevel()
    {
        LevelComplete screen = Race();
        PlayerPrefs.SetInt("UltraRampRated", 1);
        PlayerPrefs.SetInt("StuntUltraCOunt", AdsManager.Instance.rateLevels[0]);
        Run("OnNextClick");
        Assert.NotSame(screen, LevelComplete.obj);
    }

    [Fact]
    public void NextOnAShareLevelShowsTheSharePopupWhoseCloseMovesOn()
    {
        LevelComplete screen = Race();
        // 3, the first share level; the scene is expected to stay until the popup is closed.
        PlayerPrefs.SetInt("StuntUltraCOunt", AdsManager.Instance.shareLevels[0]);
        Run("OnNextClick", "wait 3");
        Assert.True(screen.sharepopup.activeInHierarchy);
        Assert.Same(screen, LevelComplete.obj);
        Run("OnShareClickOnPopup");
        Assert.NotSame(screen, LevelComplete.obj);
    }

    [Fact]
    public void HomeFromPauseRestoresTimeAndLoadsTheMenu()
    {
        LevelComplete screen = Race();
        EnterStartStunts.startedstunts = true;
        Run("OnPauseClick", "OnHomeClick");
        Assert.Equal(1, Time.timeScale);
        Assert.False(EnterStartStunts.startedstunts || screen.pausePage.activeInHierarchy);
        // The old scene's script is still read after the swap; its objects keep their own active
        // flags, though GameObject.scene no longer lists them.
        Assert.True(screen.loading.activeInHierarchy);
        Assert.Equal("MenuNew", Scene);
    }

    [Fact]
    public void ShopShowsPacksAndAnUnpaidPackGrantsNothing()
    {
        LevelComplete screen = Race();
        Run("OnCashClick");
        Assert.True(screen.shoppage.activeInHierarchy);
        // No price is cached under pack 5's product id, so its label reads BUY.
        Assert.Equal("BUY", screen.pack5amt.text);
        Run("BuyPack1");
        // With the store unpaid, Purchaser.BuyProductID toasts and returns before adding any cash.
        Assert.Equal(0, GameManager.GetAvailableCash());
        Assert.Contains("Toast: Purchase failed", Log);
        Run("OnStoreClose");
        Assert.False(screen.shoppage.activeInHierarchy);
    }

    [Fact] // With the store set to pay by this test
    public void PaidPurchasesGrantCashUnlockAndNoAds()
    {
        Race();
        // Pays is static; GameTest's constructor sets it back to false before the next test.
        AppStore.Pays = true;
        Run("BuyPack3", "Onunlockallclick", "NoAdsClick", "ShowLCPage", "REwardPop_Close", "wait 2");
        // By Purchaser's indexing, pack 3 is index 4 and is paid packCash[4 − 2], 5000; with the
        // 800 from the reward popup that is 5800.
        Assert.Equal(Purchaser.Instance.packCash[2] + 800, GameManager.GetAvailableCash());
        Assert.Equal(1, PlayerPrefs.GetInt("UltraRampUnlockAll"));
        // Once UltraRampNoAds is 1, AdsManager.ShowInterstitial skips the ad network, so nothing
        // logs during the 2 s wait.
        Assert.DoesNotContain("interstitial", Log);
    }

    [Fact]
    public void PauseFreezesTimeAndRetryReloadsTheScene()
    {
        OpenMenu();
        Run("CityThemeButton", "OnPauseClick", "wait 2");
        LevelComplete screen = LevelComplete.obj;
        Assert.True(screen.pausePage.activeInHierarchy);
        // After 128 frames the overlay, which is gone within 1 s unpaused, still shows; Step
        // advances the clock by Frame times timeScale.
        Assert.True(screen.loading.activeInHierarchy);
        Run("OnPauseClick", "wait 1");
        Assert.False(screen.pausePage.activeInHierarchy || screen.loading.activeInHierarchy);
        Run("OnPauseClick", "pauseClose");
        Assert.False(screen.pausePage.activeInHierarchy);
        Assert.Equal(1, Time.timeScale);
        Run("pausemoregames", "OnPauseClick", "pauseRetry");
        Assert.Contains("Open URL " + AdsManager.Instance.moreGamesUrl, Log);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("URGame", Scene);
        Assert.NotSame(screen, LevelComplete.obj);
    }

    [Fact]
    public void OtherGamesOpenTheirPagesAndClose()
    {
        LevelComplete screen = Race();
        // Host.Add hides every object field whose name contains "page", so the test shows this
        // page first.
        screen.otherPage.SetActive(true);
        Run("openLink", "ShowMoreGames", "close");
        // openLink's own link, which is not AdsManager's moreGamesUrl.
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=com.example.carstunts", Log);
        Assert.Contains("Open URL " + AdsManager.Instance.moreGamesUrl, Log);
        Assert.False(screen.otherPage.activeInHierarchy);
    }
}
