using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RVP;
using UnityEngine.Advertisements;


/// <summary>
/// This class is reponsbile for loading level as per index of the scene manager into
/// the game direct or goes into a level selection menu option screen for the end user.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public GameObject modePanel;
    public GameObject quitPanel;

    public Image soundButtImage;
    public GameObject carSelectionMenu;
    public Button tiltCtrl;
    public Button buttonCtrl;
    public Button achievementStatus;
    public GameObject SettingPanel;
    public GameObject ratePlanel;

    public AchievementManager achiementManager_;

    private AudioSource _audio;
    public Text coinsText;
    public Text gemText;
    private void Awake()
    {
        // Sets the quality level to 0 on the first launch only, so a choice the player has made is
        // kept.
        if (!PlayerPrefs.HasKey("Quality"))
        {
            PlayerPrefs.SetInt("Quality", 0);
        }

        CasheAds();

        if (PlayerPrefs.GetInt("IsFirstRun", 0) == 0)
        {
            PlayerPrefs.SetInt("IsFirstRun", 1);
        }
    }

    void OnEnable()
    {

    }

    private void Start()
    {
        // The rate panel is shown on every start, whether or not the player has already rated.
        ratePlanel.gameObject.SetActive(true);
        // Shows the main menu ad and then caches the next one, but only for players whose Rate
        // value is 1.
        if (PlayerPrefs.GetInt("Rate", 0) == 1)
        {
            showad();
            CasheAds();
        }

        _audio = gameObject.GetComponent<AudioSource>();
        soundStatus();
        ControlsInit();
        UpdateCoins();
    }


    void TestCash()
    {
        PlayerPrefs.SetInt("Coins", 100000000);
        PlayerPrefs.SetInt("Gems", 500);
    }


    void ControlsInit()
    {
        Vector4 itemColor = new Vector4(1, 1, 1, 1);
        Vector4 itemDullColor = new Vector4(1, 1, 1, 0.6f);

        // Any value other than "Tilt", including having none yet, counts as button controls.
        if (PlayerPrefs.GetString("GameMode") == "Tilt")
        {
            buttonCtrl.gameObject.GetComponent<Image>().color = itemDullColor;
            tiltCtrl.gameObject.GetComponent<Image>().color = itemColor;
        }
        else
        {
            tiltCtrl.gameObject.GetComponent<Image>().color = itemDullColor;
            buttonCtrl.gameObject.GetComponent<Image>().color = itemColor;
        }
    }


    /// <summary>
    /// for initial position of the UI where the level selection panel is offscreen 
    /// after secondly using Play() for making the onscreen positions of the panel
    /// </summary>
    public void Play()
    {
        _audio.Play();
        carSelectionMenu.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
    }


    public void FaceBook()
    {
        _audio.Play();
    }


    public void Setting()
    {
        _audio.Play();
        this.SettingPanel.SetActive(true);
        // The settings panel takes the place of the main menu's first child; CloseSettPanel
        // switches them back.
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// set default to save battery and cpu cycles if not allowed and set to true 
    /// to affect the sound controls of the level in all scenes of the game
    /// </summary>
    private void soundStatus()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            AudioListener.volume = 1;
        }
        else
        {
            // When muted, the global volume is 0, so the click played here can't be heard.
            AudioListener.volume = 0;
            _audio.Play();
        }
    }


    /// <summary>
    /// update the coins and the gems UI with the PlayerPrefs cashed.
    /// </summary>
    public void UpdateCoins()
    {
        coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        gemText.text = PlayerPrefs.GetInt("Gems", 0).ToString();
    }


    public void Back()
    {
        _audio.Play();
        modePanel.SetActive(false);
        carSelectionMenu.SetActive(true);
    }


    public void FreeMode(bool FreeMode)
    {
        if(FreeMode)
        {
            // Free mode clears the stunt flag, and the stunt branch adds to a running counter of
            // stunt sessions.
            PlayerPrefs.SetInt("IsStuntMode", 0);           // BOOLEAN CONTROLLER TO ON OR OFF
            PlayerPrefs.SetFloat("FreeMode", 1f);
        }
        else
        {
            PlayerPrefs.SetInt("IsStuntMode", 1);           // INCREASING STUNT MODE COUNTER TO DISPLAY DIFFERENCE.
            PlayerPrefs.SetFloat("StuntMode", PlayerPrefs.GetFloat("StuntMode", 0) + 1);
        }
        _audio.Play();
        PlayerPrefs.SetString("Mode", "Free");
        GameObject load = Instantiate(Resources.Load("loading screen canvas")) as GameObject;
        // Both free and stunt play load build index 4 through the loading screen prefab, which has
        // to offer LoadLevel(int).
        load.SendMessage("LoadLevel", 4);


    }


    public void CareerMode()
    {
        _audio.Play();
        PlayerPrefs.SetInt("IsStuntMode", 0);
        PlayerPrefs.SetString("Mode", "Career");
        // Career mode loads the selection scene by name, not by index, and clears the stunt flag.
        SceneManager.LoadScene("Level Selection");
    }

  
    public void TrickMode()
    {
        _audio.Play();
    }


    public void SetControlsMode(string controls_)
    {
        _audio.Play();
        PlayerPrefs.SetString("GameMode", controls_);
        ControlsInit();
    }


    public void CloseSettPanel()
    {
        _audio.Play();
        this.SettingPanel.SetActive(false);
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(true);
    }


    public void MoreGames()
    {
        _audio.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");

    }


    public void Like()
    {
        PlayerPrefs.SetFloat("LikeFacebook", 1f);
        _audio.Play();
        Application.OpenURL("https://www.facebook.com/example-studio/");
    }


    public void PrivacyPolicy()
    {
        _audio.Play();
        Application.OpenURL("http://studio.example/2018/04/privacy-policy.html");
    }

    // FIND THE ADMOB OBJECT WITH THE TAG ADMOB AND CACHE THE AD BANENR FOR DISPLAY
    public void CasheAds()
    {
        var ads = GameObject.FindGameObjectWithTag("admob");
        if (ads != null)
        {
            ads.SendMessage("CacheInterstitialNew");
        }
    }

    public void ShowVideoAds()
    {
        var ads = GameObject.FindGameObjectWithTag("admob");
        if (ads != null)
        {
            ads.SendMessage("ShowVideoAdsAchievement");
            // The row chosen by SkipObject collects its reward on the next frame.
            GameObject.Find(achiementManager_.objectName_.ToString()).GetComponent<AchievementData>().achievementComplete = true;
        }
    }

    public void showad()
    {
        var ads = GameObject.FindGameObjectWithTag("admob");
        if (ads != null)
        {
            ads.SendMessage("ShowAdsMainMenu");
        }
    }


    public void achievementbtn_()
    {
        _audio.Play();
        // The achievement panel and the menu's first child are swapped; achieveBackbtn_ reverses
        // the swap.
        GameObject.Find("Achievement Panel").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(false);
    }


    public void achieveBackbtn_()
    {
        _audio.Play();
        GameObject.Find("Achievement Panel").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(true);
    }


    public void Applicationquit_()
    {
        _audio.Play();
        Application.Quit();
    }


    public void QuitpanelOFF()
    {
        _audio.Play();
        quitPanel.gameObject.SetActive(false);
    }

    public void QuitPanel()
    {
        _audio.Play();
        quitPanel.gameObject.SetActive(true);
    }
}
