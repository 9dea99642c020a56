/*
 * Runs the level-complete flow of a stunt level. Start hides the result page. A reward popup then
 * gives way to it through REwardPop_Close, which grants stunt cash, animates the buttons in, mutes
 * music and bumps a completion counter saved in PlayerPrefs. Next and Retry read that counter to
 * decide whether a share or rate popup comes before MoveToGame loads another gameplay scene. The
 * same component also handles pausing, the shop pack labels and purchase calls, and the
 * rewarded-video buttons, whose state is kept in _doubleRewardPlayed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{
    public Sprite[] titleimages;
    public Image titleimage;
    public GameObject rewardpage;
    public GameObject LCPage;
    public GameObject nxtbtns;
    public GameObject fullboard;
    public GameObject loading;
    public GameObject storepage;
    public GameObject shoppage;
    public GameObject lcCashbtn;
    public GameObject lcFreeCoinsbtn;
	public GameObject unlockAllVehicles;
	public GameObject AwesomeImage;
	public GameObject doubleRewardbtn;
	public GameObject cashBtn;
    public GameObject pausePage;
    public GameObject pausebtn;


    /// <summary>
    /// Static, so the count survives scene loads; OnNextClick adds one each time it runs.
    /// </summary>
    public static int othergamePage = 0;

    //Texts
    public Text bonuscash;
    public Text damagecash;
    public Text totalcash;
    public Text availablecash;
    public Text damage;
    public Image screenshot;
    public GameObject sharepopup;
    public GameObject ratepopup;
    public Text sharetext, ratetext;

    public Button doublereward;

    /// <summary>
    /// These damage fields are only read by the two coroutines below.
    /// </summary>
    private int _damagepercentage;
    private int _damagecash;
    private float _damagebonus;
    public static int levelcash;
    /// <summary>
    /// Stunt cash credited once per REwardPop_Close call; the inspector value replaces the 800
    /// default.
    /// </summary>
    public int earnedStuntCash = 800;

    public Text pack1amt, pack2amt, pack3amt, pack4amt,pack5amt;
    /// <summary>
    /// Set in Start to the newest instance so other scripts can reach this page without a
    /// reference.
    /// </summary>
    public static LevelComplete obj;
    private GameObject playcanvas;
    private GameObject bgmusic;
    /// <summary>
    /// Static and possibly null, so REwardPop_Close checks it before muting.
    /// </summary>
    public static GameObject playercarsounds;
	// Use this for initialization
	void Start ()
	{
	    // The result page stays hidden until REwardPop_Close shows it after the reward popup.
	    LCPage.SetActive(false);
	    obj = this;
        // GameObject.Find matches active objects by name, so RCCCanvas and BGMusic must exist and
        // be active when this runs.
        playcanvas = GameObject.Find("RCCCanvas");
        bgmusic = GameObject.Find("BGMusic");
	    Menu.loadedlevelname = Application.loadedLevelName;
	    // The loading overlay stays up for one second after the scene starts.
	    Invoke("LoadingFalse", 1f);
	}

    /// <summary>
    /// Returns the saved completion count, defaulting to 0. It writes the key when it is missing,
    /// so the key exists after the first call.
    /// </summary>
    public int GetLCCount()
    {
        int count = PlayerPrefs.GetInt("StuntUltraCOunt", 0);
        if (!PlayerPrefs.HasKey("StuntUltraCOunt"))
        {
            PlayerPrefs.SetInt("StuntUltraCOunt", 0);
        }
        return count;
    }

    /// <summary>
    /// Called once per REwardPop_Close, so the stored count grows by one per finished level, e.g. 4
    /// becomes 5.
    /// </summary>
    public void SetCountInc()
    {
        int count = GetLCCount();
        count++;
        PlayerPrefs.SetInt("StuntUltraCOunt", count);
    }

    public void SetScreenShot(Sprite spr)
    {
        screenshot.sprite = spr;
    }

    public void OnHomeClick()
    {

        if (pausePage.activeInHierarchy)
        {
            pausePage.SetActive(false);
        }
        // Time.timeScale is global and carries over to the next scene, so a paused game must be
        // resumed before the menu loads.
        if (Time.timeScale == 0)
            Time.timeScale = 1.0f;

        ResetVars();
        RVehicleStarter.obj.mobilecontrols.SetActive(false);
        loading.SetActive(true);

        UnityEngine.SceneManagement.SceneManager.LoadScene("MenuNew");
    }

    public void LoadingFalse()
    {
        loading.SetActive(false);
    }

    /// <summary>
    /// Both popup buttons end in RateNShareCLose, so the popup only delays the move to the next
    /// scene and never cancels it.
    /// </summary>
    public void OnShareClickOnPopup()
    {
        RateNShareCLose();

    }
    public void OnRateClickOnPopup()
    {
        AdsManager.Instance.RateGame();
        RateNShareCLose();
    }
    /// <summary>
    /// Hides both popups whichever one was open, then continues into the next level.
    /// </summary>
    public void RateNShareCLose()
    {
        ratepopup.SetActive(false);
        sharepopup.SetActive(false);
        MoveToGame();
    }
    public void ShowSharePopup()
    {
        sharepopup.SetActive(true);
    }
    public void ShowRatePoup()
    {
        ratetext.text = AdsManager.Instance.rateMessage;
        ratepopup.SetActive(true);
    }
    /// <summary>
    /// Entry point for the result flow. It clears the double-reward flag for this level and shows
    /// the reward popup first; the result page follows from REwardPop_Close.
    /// </summary>
    public void ShowLCPage()
	{
	    _doubleRewardPlayed = false;
		rewardpage.SetActive(true);
	}
    public void Watchvid_Reward()
    {
		Debug.Log ("2X");
        AdsManager.Instance.ShowRewardedVideo(RewardType.Special2XCash);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LCSpecial2XCash");

    }
    /// <summary>
    /// Swaps the reward popup for the result page and hides the driving controls. It also schedules
    /// the level-complete ad status through AdsManager, whose delay is levelCompleteAdDelay.
    /// </summary>
    public void REwardPop_Close()
	{
		rewardpage.SetActive(false);
		LCPage.SetActive(true);
	    RVehicleStarter.obj.mobilecontrols.SetActive(false);
		if(AdsManager.Instance)
		{	
            AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay, 0);
		}

        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Complete");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LCSpecial2XClose");
		// Each ScaleFrom grows its element from zero scale. The starts are staggered at 0.25 s,
		// 0.5 s and 0.75 s, so the title pops before the buttons.
		iTween.ScaleFrom (AwesomeImage, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.85f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutExpo));
		iTween.ScaleFrom (doubleRewardbtn, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutExpo));
		iTween.ScaleFrom (cashBtn, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutExpo));
		iTween.ScaleFrom (nxtbtns.transform.GetChild(0).gameObject , iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", 0.75f, "easetype", iTween.EaseType.easeInOutExpo));
		// MoveFrom makes these elements slide in from offset positions, all starting together at
		// 0.95 s after the scaled items.
		iTween.MoveFrom(nxtbtns.transform.GetChild(2).gameObject, iTween.Hash("x",-150,"time", 1.2f,"delay", 0.95f,"easetype", iTween.EaseType.easeInOutExpo));
		iTween.MoveFrom(lcCashbtn, iTween.Hash("x",1500,"time", 1.2f,"delay", 0.95f,"easetype", iTween.EaseType.easeInOutExpo));
		iTween.MoveFrom(lcFreeCoinsbtn, iTween.Hash("x",1500,"time", 1.2f,"delay", 0.95f,"easetype", iTween.EaseType.easeInOutExpo));
		iTween.MoveFrom(unlockAllVehicles, iTween.Hash("y",-150,"time", 1.2f,"delay", 0.95f,"easetype", iTween.EaseType.easeInOutExpo));
        bonuscash.text = "" + earnedStuntCash;
	    // Cash is credited on every call of this method, so calling it twice pays earnedStuntCash
	    // twice.
	    GameManager.AddCash(earnedStuntCash);
        // The label is read from PlayerPrefs right after AddCash, so it shows the balance with the
        // bonus included.
        availablecash.text = "" + PlayerPrefs.GetInt("UltraRampAvailCash");
		// After a one-second wait, the unlock-all button gets a punch every two seconds for as
		// long as this object lives.
		InvokeRepeating ("AnimateUnlockAllVehicles", 1f, 2f);
	    bgmusic.SetActive(false);
        if(playercarsounds)
	        playercarsounds.SetActive(false);
	    SetCountInc();
    }

    /// <summary>
    /// Re-applies the double-reward button state from _doubleRewardPlayed, which Reward2X sets. The
    /// cash label is refreshed half a second later through UpdateCash.
    /// </summary>
    private void OnApplicationFocus()
    {
        if (_doubleRewardPlayed)
        {
            doublereward.interactable = false;
        }
        else
        {
            doublereward.interactable = true;
        }

        Invoke("UpdateCash", 0.5f);
    }

    public void UpdateCash()
    {
        availablecash.text = GameManager.GetAvailableCash().ToString();
    }


    /// <summary>
    /// Counts the damage label up from 00 to _damagepercentage inclusive, one step per 10 ms, after
    /// a one-second pause; e.g. 35 takes about 0.36 s.
    /// </summary>
    private IEnumerator AssignDamage()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i <= _damagepercentage; i++)
        {
            yield return new WaitForSeconds(0.01f);
            // "{0:00}" pads to at least two digits, so 7 shows as "07".
            damage.text = string.Format("{0:00}", i) + "%";
        }
    }
    /// <summary>
    /// Reveals damage cash, bonus and total one after another every half second, then bounces the
    /// next-buttons row to full width.
    /// </summary>
    private IEnumerator ShowLCButtons()
    {
        yield return new WaitForSeconds(0.5f);
        damagecash.text = string.Format("{0:00}", _damagecash);
        yield return new WaitForSeconds(0.5f);
        bonuscash.text = string.Format("{0:00}", _damagebonus);
        yield return new WaitForSeconds(0.5f);
        totalcash.text = GameManager.GetAvailableCash().ToString();

        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(nxtbtns, iTween.Hash("x", 1, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
    }

    /// <summary>
    /// Clears the stunt-started flag so the next scene begins outside a stunt.
    /// </summary>
    private void ResetVars()
    {
        EnterStartStunts.startedstunts = false;
    }

	public void Sceneloading()
	{
		int rand = Random.Range(0,2);
		print(rand);
		if(rand == 0)
			Application.LoadLevel("URGame_Night");
		if (rand == 1)
			Application.LoadLevel("URGame_Day");
		if(rand == 2)
			Application.LoadLevel("URGame_Evening");
	}
    /// <summary>
    /// Looks up the saved completion count in AdsManager's shareLevels, then rateLevels at the same
    /// index. A share match wins over a rate match at that index. A rate match counts only while
    /// IsRated is false.
    /// </summary>
    public void OnNextClick()
    {
        othergamePage++;
        int count = GetLCCount();
        bool share = false;
        if (AdsManager.Instance)
        {
            for (int i = 0; i < AdsManager.Instance.shareLevels.Count; i++)
            {
                if (AdsManager.Instance.shareLevels[i] == count)
                {
                    // The popup appears after 3 s. MoveToGame is not called here but later from
                    // RateNShareCLose when the popup is closed.
                    Invoke("ShowSharePopup", 3.0f);
                    share = true;
                    break;
                }

                if (AdsManager.Instance.rateLevels[i] == count && !AdsManager.Instance.IsRated)
                {
                    Invoke("ShowRatePoup", 3.0f);
                    share = true;
                    break;
                }
            }
        }

        // With no popup scheduled, or with no AdsManager, play moves on at once.
        if (!share)
            MoveToGame();
    }

    public void openLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carstunts");
    }
    public void close()
    {
        otherPage.SetActive(false);
    }
    /// <summary>
    /// Uses the same popup check as OnNextClick, but with a 0.5 s delay and without touching
    /// othergamePage.
    /// </summary>
    public void OnRetryClick()
    {
        int count = GetLCCount();
        bool share = false;
        if (AdsManager.Instance)
        {
            for (int i = 0; i < AdsManager.Instance.shareLevels.Count; i++)
            {
                if (AdsManager.Instance.shareLevels[i] == count)
                {
                    Invoke("ShowSharePopup", 0.5f);
                    share = true;
                    break;
                }
                if (AdsManager.Instance.rateLevels[i] == count && !AdsManager.Instance.IsRated)
                {
                    Invoke("ShowRatePoup", 0.5f);
                    share = true;
                    break;
                }
            }
        }

        if(!share)
            MoveToGame();

    }

    /// <summary>
    /// The shared exit used by Next, Retry and the popup close. It clears the replay flag and stunt
    /// state, then hands off to Sceneloading.
    /// </summary>
    private void MoveToGame()
    {
        GameManager.replay = false;
        ResetVars();
        Sceneloading();
    }

    public void ShowMoreGames()
    {
        AdsManager.Instance.ShowMoreGames();
    }
    private bool _doubleRewardPlayed;

    /// <summary>
    /// The flag is set when the video is requested, not when it finishes, so the button is disabled
    /// on the next focus callback whatever the ad result.
    /// </summary>
    public void Reward2X()
    {
		AdsManager.Instance.ShowRewardedVideo(RewardType.DoubleReward);
        _doubleRewardPlayed = true;
    }

    public void FreeCashClick()
    {
		AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
    }
    public void OnShareClick()
    {
    }
    public void OnCashClick()
    {
        ShowShopPage();
    }
    public void OnStoreClose()
    {
        storepage.SetActive(false);
        CloseShopPage();
    }

    public void NoAdsClick()
    {
        Purchaser.Instance.BuyProductID(0);
    }
    public void Onunlockallclick()
    {
        Purchaser.Instance.BuyProductID(1);
    }

    /// <summary>
    /// Pack buttons 1 to 5 map to purchaser product indices 2 to 6; indices 0 and 1 are no-ads and
    /// unlock-all.
    /// </summary>
    public void BuyPack1()
    {
        Purchaser.Instance.BuyProductID(2);
    }
    public void BuyPack2()
    {
        Purchaser.Instance.BuyProductID(3);
    }
    public void BuyPack3()
    {
        Purchaser.Instance.BuyProductID(4);
    }
    public void BuyPack4()
    {
        Purchaser.Instance.BuyProductID(5);
    }
    public void BuyPack5()
    {
        Purchaser.Instance.BuyProductID(6);
    }

    public void CloseShopPage()
    {
        shoppage.SetActive(false);
    }
    /// <summary>
    /// Each pack label shows the string saved under that product's id at the same index, or "BUY"
    /// when nothing has been stored.
    /// </summary>
    public void ShowShopPage()
    {
        shoppage.SetActive(true);
        pack1amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[2].id, "BUY");
        pack2amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[3].id, "BUY");
        pack3amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[4].id, "BUY");
        pack4amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[5].id, "BUY");
        pack5amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[6].id, "BUY");
    }

    public void OnTweeterShareClick()
    {
    }
    public void OnWhatsappShareClick()
    {

    }
	public void AnimateUnlockAllVehicles()
	{
		iTween.PunchScale (unlockAllVehicles, iTween.Hash ("X", 0.5f, "y", 0.5f, "time", 0.5f));
	}
    /// <summary>
    /// Toggles the pause page and freezes or resumes game time to match.
    /// </summary>
    public void OnPauseClick()
    {
        if (!pausePage.activeInHierarchy)
        {
            pausePage.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            pausePage.SetActive(false);
            Time.timeScale = 1;
        }
    }
    public void pauseClose()
    {
        pausePage.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Time must be restored before the reload, because timeScale persists and the reloaded scene
    /// would start frozen.
    /// </summary>
    public void pauseRetry()
    {
        Time.timeScale = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
    public void pausemoregames()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    public Sprite citythemeimg;
    public Sprite pandorathemeimg;
    public GameObject otherPage;





}
