using UnityEngine;

/// <summary>
/// Buys in-app products through the app store and grants what was paid for. The index follows
/// AdsManager.productIds: 0 no-ads, 1 unlock-all, 2 to 6 the cash packs.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;
    public int[] packCash = { 1000, 2500, 5000, 12000, 30000 };

    void Awake()
    {
        Instance = this;
    }

    public void BuyProductID(int index)
    {
        if (!AppStore.Buy(AdsManager.Instance.productIds[index].id))
        {
            AdsManager.Instance.ShowToast("Purchase failed");
            return;
        }
        if (index == 0)
            PlayerPrefs.SetInt("UltraRampNoAds", 1);
        else if (index == 1)
            PlayerPrefs.SetInt("UltraRampUnlockAll", 1);
        else
            GameManager.AddCash(packCash[index - 2]);
    }
}
