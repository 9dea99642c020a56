/*
 * Drives the main menu scene. Awake reads the saved sound setting and hides the sub-pages. It
 * shows the animated menu unless the daily bonus popup is up, in which case ClaimButtonClick pays
 * the day's cash and then shows the menu. Buttons switch between the main, settings, store, help
 * and theme panels, or start a gameplay scene. The sound toggle is saved in PlayerPrefs under one
 * key; SoundSpriteUpdate reloads it each time before applying volume, label and icon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Static mirror of the saved sound setting, 1 for on and 0 for off; it is reloaded from
    /// PlayerPrefs whenever SoundSpriteUpdate runs.
    /// </summary>
    private static int _audiovol = 1;
    public GameObject cam;
    public Image ScreenShot;
    public GameObject title;
    public GameObject moregames;
    public GameObject settings;
    public GameObject startgame;
    public GameObject storebtn;
    public GameObject helpbtn;
    public GameObject NoAdsBtn;
    public GameObject mpage;
    public GameObject setpage;
    public GameObject storepage;
    public GameObject storeblackbg;
    public GameObject loading;
    public GameObject helppage;
    public GameObject helpblackbg;
    public GameObject ThemeSelection;

    public Text noadscosttext;
    public Text unlockallcosttext;
    public Text audiotxt;
    public static string loadedlevelname;
    /// <summary>
    /// Cash per bonus day; ClaimButtonClick reads indices 0 to 6, so the array needs at least seven
    /// entries.
    /// </summary>
    public int[] dailyCoins = new int[7];
    public GameObject DailyBonuspopup;
    private static string subject = "MegaRamp Racing";
    /// <summary>
    /// Sent as the share text by MenuFbShare, with subject as the subject line.
    /// </summary>
    private static string body = "https://play.google.com/store/apps/details?id=com.example.realracing";

    public static Menu obj;
    public Image sound;
    public Sprite soundON;
    public Sprite soundOFF;
    // Use this for initialization
    void Awake()
    {
        _audiovol = PlayerPrefs.GetInt("UltraRampAudioSet", 1);
        setpage.SetActive(false);
        storepage.SetActive(false);
        loading.SetActive(false);
        // Needs DailyBonusManager.obj already assigned when this Awake runs; while the bonus popup
        // is on, the menu waits for ClaimButtonClick.
        if (!DailyBonusManager.obj.dailyBonusON)
            ShowMenu();

        SoundSpriteUpdate();
    }

    /// <summary>
    /// Overlapping tweens on the camera. A 12 s move and tilt start at once; a second rotation
    /// starts at 3.5 s and a second move at 5 s, so the later tweens take over part way.
    /// </summary>
    public void moveCameraAction()
    {
        iTween.MoveTo(cam, iTween.Hash("x", 740, "y", 875, "time", 12f));
        iTween.RotateTo(cam, iTween.Hash("x", 25, "time", 12f));
        iTween.RotateTo(cam, iTween.Hash("x", 65, "y", 90, "time", 5f, "delay", 3.5f));
        iTween.MoveTo(cam, iTween.Hash("x", 720, "y", 900, "time", 12f, "delay", 5f));
    }


    /// <summary>
    /// Fills the no-ads and unlock-all price labels from PlayerPrefs under product ids 0 and 1,
    /// with "BUY" as the fallback. It then opens the store over a dark backdrop.
    /// </summary>
    public void StoreClick()
    {
        noadscosttext.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[0].id, "BUY");
        unlockallcosttext.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[1].id, "BUY");
        // The parent is activated first; the store page would stay hidden under an inactive
        // parent.
        storepage.transform.parent.gameObject.SetActive(true);
        mpage.SetActive(false);
        setpage.SetActive(false);
        storepage.SetActive(true);
        storeblackbg.SetActive(true);
        iTween.ScaleFrom(storepage, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
    }


    public void OnHelpClick()
    {
        helppage.transform.parent.gameObject.SetActive(true);
        helppage.SetActive(true);
        helpblackbg.SetActive(true);
        iTween.ScaleFrom(helppage, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
    }

    void Start()
    {
        obj = this;

        if (AdsManager.Instance)
            AdsManager.Instance.SetStatusWithDelay(ReachedPage.Menu, 3f, 0);
    }

    void SetBlinker()
    {
        // Loops a punch on the start and more-games buttons, offset by half a second; it is
        // started from ShowMenu after 3 s.
        iTween.PunchScale(startgame, iTween.Hash("x", 0.35f, "y", 0.35f, "looptype", iTween.LoopType.loop, "delay", 1.5f,
            "time", 2));
        iTween.PunchScale(moregames, iTween.Hash("x", 0.35f, "y", 0.35f, "looptype", iTween.LoopType.loop, "delay", 2f,
            "time", 2));
    }


    void RestoreImg()
    {
        SetAlpha(title.GetComponent<Image>(), 1f);
    }

    void SetAlpha(Image img, float val)
    {
        Color col = img.color;
        col.a = val;
        img.color = col;
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            print("SSSSS");
        }
    }

    /// <summary>
    /// Hides the menu and shows loading before GameScene is invoked 0.05 s later, so the loading
    /// panel is active before the load is requested.
    /// </summary>
    public void OnPlayClick()
    {
        iTween.PunchScale(startgame, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f));
        iTween.ScaleFrom(ThemeSelection, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
        mpage.SetActive(false);
        setpage.SetActive(false);
        loading.SetActive(true);
        Invoke("GameScene",0.05f);
    }

    public void ThemeSelectionOn()
    {
        ThemeSelection.SetActive(true);
    }

    public void GameScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("URGame_Night");
    }

    public void CityThemeButton()
    {
        // LoadScene completes at the end of the frame, so hiding the theme panel after the call
        // still takes effect in this scene.
        loading.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.LoadScene("URGame");
        ThemeSelection.SetActive(false);
    }

    public void AvatarThemeButton()
    {
        loading.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Avatar1");
        ThemeSelection.SetActive(false);
    }

    void StartGame()
    {
        loading.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.LoadScene("URGame");
    }
    public void OnSettingsClick()
    {
        mpage.SetActive(false);
        setpage.SetActive(true);
        SoundSpriteUpdate();
    }



    /// <summary>
    /// Returns to the main page from any sub-page by hiding settings, store, help and their
    /// backdrops, and the theme panel if shown.
    /// </summary>
    public void OnHomeClick()
    {
        mpage.SetActive(true);
        setpage.SetActive(false);
        storeblackbg.SetActive(false);
        storepage.SetActive(false);
        helppage.SetActive(false);
        helpblackbg.SetActive(false);
        if (ThemeSelection.activeInHierarchy)
            ThemeSelection.SetActive(false);
    }

    public void NoAdsClick()
    {
        Purchaser.Instance.BuyProductID(0);
    }
    public void Onunlockallclick()
    {
        Purchaser.Instance.BuyProductID(1);
    }

    public void OnMoreGamesClick()
    {
        AdsManager.Instance.ShowMoreGames();
    }
    /// <summary>
    /// Flips between 1 and 0 and saves the result. SoundSpriteUpdate then reloads it, so the static
    /// and the saved value agree.
    /// </summary>
    public void Audio_Click()
    {
        if (_audiovol == 1)
        {
            _audiovol = 0;
        }
        else
        {
            _audiovol = 1;
        }
        PlayerPrefs.SetInt("UltraRampAudioSet", _audiovol);

        SoundSpriteUpdate();
    }

    /// <summary>
    /// Turns off the bonus state and shows the menu, then pays dailyCoins[day - 1] for days 1 to 6.
    /// Day 7 and beyond all pay dailyCoins[6]; e.g. day 9 pays the seventh entry. Day values below
    /// 1 add no cash.
    /// </summary>
    public void ClaimButtonClick()
    {
        DailyBonusManager.obj.dailyBonusON = false;
        DailyBonusManager.obj.dailyBonusPopup.SetActive(false);
        ShowMenu();
        if (DailyBonusManager.obj.day == 1)
        {
            GameManager.AddCash(dailyCoins[0]);
            AdsManager.Instance.ShowToast(dailyCoins[0] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 2)
        {
            GameManager.AddCash(dailyCoins[1]);
            AdsManager.Instance.ShowToast(dailyCoins[1] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 3)
        {
            GameManager.AddCash(dailyCoins[2]);
            AdsManager.Instance.ShowToast(dailyCoins[2] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 4)
        {
            GameManager.AddCash(dailyCoins[3]);
            AdsManager.Instance.ShowToast(dailyCoins[3] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 5)
        {
            GameManager.AddCash(dailyCoins[4]);
            AdsManager.Instance.ShowToast(dailyCoins[4] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 6)
        {
            GameManager.AddCash(dailyCoins[5]);
            AdsManager.Instance.ShowToast(dailyCoins[5] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day >= 7)
        {
            GameManager.AddCash(dailyCoins[6]);
            AdsManager.Instance.ShowToast(dailyCoins[6] + " Cash Added Successfully");
        }
    }

    /// <summary>
    /// Shows the main page and animates it in. The title scales up at 0.5 s and the play button at
    /// 0.9 s. The lower buttons rise from 150 units below at 1.3, 1.5, 1.7 and 1.9 s, and the store
    /// button drops from 1000 above.
    /// </summary>
    public void ShowMenu()
    {
        mpage.SetActive(true);
        iTween.ScaleFrom(title, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInOutBounce,
            "delay", 0.5f));
        iTween.MoveFrom(settings, iTween.Hash("y", -150, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.3f));
        // Scale tweens without a delay run at once, so each button grows from zero while its move
        // is still waiting.
        iTween.ScaleFrom(settings, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(moregames, iTween.Hash("y", -150, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.5f));
        iTween.ScaleFrom(moregames, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(helpbtn, iTween.Hash("y", -150, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f));
        iTween.ScaleFrom(helpbtn, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(NoAdsBtn,
            iTween.Hash("y", -150, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.9f));
        iTween.ScaleFrom(NoAdsBtn, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.ScaleFrom(startgame,
            iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce, "delay", 0.9f));
        iTween.MoveFrom(storebtn, iTween.Hash("y", 1000, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f));
        iTween.ScaleFrom(storebtn, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        Invoke("SetBlinker", 3f);
        moveCameraAction();
    }


    /// <summary>
    /// Builds an Android ACTION_SEND intent of type text/plain, aimed at the package set below, and
    /// starts it from Unity's current activity. The Java classes exist only in an Android player.
    /// </summary>
    public void MenuFbShare()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("setPackage", "com.facebook.katana");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }



    /// <summary>
    /// Applies the saved setting. A value of 0 mutes the AudioListener and shows the off label and
    /// sprite. Any other value plays at full volume and shows the on label and sprite.
    /// </summary>
    public void SoundSpriteUpdate()
    {
        _audiovol = PlayerPrefs.GetInt("UltraRampAudioSet", 1);
        if (_audiovol == 0)
        {
            AudioListener.volume = 0;
            audiotxt.text = "SOUND-OFF";
            sound.sprite = soundOFF;
        }
        else
        {
            AudioListener.volume = 1;
            audiotxt.text = "SOUND-ON";
            sound.sprite = soundON;
        }
    }
}
