using System.Collections.Generic;
using UnityEngine;

public enum ReachedPage { Menu, LevelComplete }

public enum RewardType { Special2XCash, DoubleReward, Coins }

/// <summary>
/// An in-app product; its id is also the PlayerPrefs key of its cached price.
/// </summary>
[System.Serializable]
public class Product
{
    public string id;
}

/// <summary>
/// Ads, rewarded videos, the rate prompt, more games and toasts for the scripts of every scene.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    // No-ads, unlock-all, then cash packs 1 to 5: the indices that Purchaser.BuyProductID takes.
    public Product[] productIds =
    {
        new Product { id = "com.example.realracing.noads" },
        new Product { id = "com.example.realracing.unlockall" },
        new Product { id = "com.example.realracing.cashpack1" },
        new Product { id = "com.example.realracing.cashpack2" },
        new Product { id = "com.example.realracing.cashpack3" },
        new Product { id = "com.example.realracing.cashpack4" },
        new Product { id = "com.example.realracing.cashpack5" },
    };
    // Completed-level counts that bring up the share and the rate popup; LevelComplete reads both by
    // one index, so they have the same count.
    public List<int> shareLevels = new List<int> { 3, 9, 15 };
    public List<int> rateLevels = new List<int> { 5, 12, 20 };
    public string rateMessage = "Enjoying the races? Rate us 5 stars!";
    public float levelCompleteAdDelay = 1f;
    public int freeCash = 500;
    public string storeUrl = "https://play.google.com/store/apps/details?id=com.example.realracing";
    public string moreGamesUrl = "https://play.google.com/store/apps/developer?id=Example";
    private ReachedPage _page;

    void Awake()
    {
        Instance = this;
    }

    public bool IsRated
    {
        get { return PlayerPrefs.GetInt("UltraRampRated", 0) == 1; }
    }

    public void SetStatusWithDelay(ReachedPage page, float delay, int n)
    {
        _page = page;
        Invoke("ShowInterstitial", delay);
    }

    void ShowInterstitial()
    {
        if (PlayerPrefs.GetInt("UltraRampNoAds", 0) != 1)
            AdNetwork.ShowInterstitial(_page.ToString());
    }

    public void ShowRewardedVideo(RewardType type)
    {
        AdNetwork.ShowRewardedVideo(() =>
            GameManager.AddCash(type == RewardType.Coins ? freeCash : LevelComplete.obj.earnedStuntCash));
    }

    public void RateGame()
    {
        Application.OpenURL(storeUrl);
        PlayerPrefs.SetInt("UltraRampRated", 1);
    }

    public void ShowMoreGames()
    {
        Application.OpenURL(moreGamesUrl);
    }

    public void ShowToast(string text)
    {
        Debug.Log("Toast: " + text);
    }
}
