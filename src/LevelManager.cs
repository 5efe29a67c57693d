using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using RVP;

/// <summary>
/// This class is responsible for to handle rings, level flow and its extra stuff like
/// destruction ,speedtap and collected Rings etc. this class is main refrence where we are 
/// initiating audio files to play and used audio source to play.
/// </summary>
public class LevelManager : MonoBehaviour
{

    public GameObject ring; //Platform for rings bonuses
    public Vector3[] ringPosition;
    public GameObject[] ringsobject;
    public int collectedRings;                  //Collected rings for reaching next stage

    // Ui refrences initialization related to gameobject and text for level mode
    private GameObject eventSystem;
    private GameObject child;
    private GameObject winPopUp;
    private GameObject losepopup;
    private GameObject timerobj;
    private Text Timertext;
    private Text totalRingsText;
    private Text collectedRingsText;
    private GameObject ringsTextObject;

    // destruction  mode and speed trap related stuff
    public bool destructionMode_;
    public int destructionAmout;
    private GameObject destructionObj;
    private Text destroyedObj;
    private Text TargetToDestroy;
    public bool speedTrapMode_;

    // AUDIO RELATED STUFF
    private AudioSource audioSource_;
    private bool initTimeAudio = true;

    // SPEED TRAP 
    private float SpeedTrap_Score;
    public float speedtrap_Target;
    private GameObject speedTrap_Obj;
    private Text speedtrap_score;
    private Text speedtap_target;

    //time attack parameter for few levels
    public bool timeMode;
    public float leveltime;
    bool timeUp;
    bool gameover;

    public bool mirrorpoints;
    RVP.VehicleMenu vehicleMenu;                    // refrencing veehicle menu script to end the game under its instance 

    // speed related  stuff
    RVP.VehicleParent vehicleParent_;


    private void Awake()
    {        
        // Runs before the rings are created so that the spawn point, spawn rotation and ring order
        // all read the reversed array when mirror mode is on.
        IsMirrorPoints();                           // MIRROR POINTS TO USE THEM IN REVERSE POSITIONS IF THE LEVEL IS AVAILABLE FOR MIRROR MODE

        if (this.GetComponent<AudioSource>() == null)
        {
            this.gameObject.AddComponent<AudioSource>();    // audio source for timings
        }
        audioSource_ = this.GetComponent<AudioSource>(); // asinging audio source into a variable
        audioSource_.loop = true;
        AudioClip ac = Resources.Load("clock_ticking") as AudioClip; // GETTING AUDIO INTO A AUDIO CLIP CLASS
        audioSource_.clip = ac;                                     // SETTING AUDIO SOURCE TO PLAY THE AUDIO

        gameover = false;           // initializing the gameover to false for the level start
        // Caches an interstitial as soon as the level loads, so one is ready by the time the level
        // ends.
        CasheAds();                 // calling the cash ad banner after the gameover() to display the banner

        vehicleMenu = GameObject.FindGameObjectWithTag("Canves").gameObject.GetComponent<RVP.VehicleMenu>();

        winPopUp = GameObject.Find("LevelComplete PopUp");
        losepopup = GameObject.Find("Lose PopUp");

        // Sized after any mirroring; ringPosition must hold at least two entries, because index 1
        // is read below for the facing direction.
        ringsobject = new GameObject[ringPosition.Length];
        collectedRings = 0;                                     // initial value of the collected rings at level start

        addComponent();                                         // destruction rings get their parts before they are copied
        CreateRings();                                          // creates the rings in the world area

        ring.transform.LookAt(ringPosition[1]);                 // see the direction in the level
        // The car spawns on the first ring and faces the second; with a single ring position the
        // index 1 reads throw.
        FindObjectOfType<RVP.VehicleMenu>().spawnPoint = ringPosition[0];               // the car will start the level from the first ring position
        FindObjectOfType<RVP.VehicleMenu>().spawnRot = (ringPosition[1] - ringPosition[0]); // the spwan rotation for the car will be according to the 
                                                                                            // direction where the second ring is placed
    }


    private void Start()
    {
        // Timer UI is set here rather than in Awake so the CanvasManager_ instance is already
        // assigned when it is read.
        TimerSet();
        DestrunctionSet();
        SpeedTrapSet();
        StartCoroutine(initialize_());
    }


    private void RingsTextObject_()
    {
    }
    
    
    private void addComponent()
    {
        if (destructionMode_)
        {
            ring.transform.GetChild(1).gameObject.SetActive(destructionMode_);
            ring.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();    
        }
    }


    /// <summary>
    /// this function will initialize the UI elements required for destruction mode
    /// and sets up the destruction target to achieve the destruction anount.
    /// </summary>
    private void DestrunctionSet()
    {
        if (destructionMode_)
        {
            destructionObj = GameObject.Find("destruction objects");
            destructionObj.transform.GetChild(0).gameObject.SetActive(destructionMode_);
            destructionObj.transform.GetChild(1).gameObject.SetActive(destructionMode_);
            destructionObj.transform.GetChild(2).gameObject.SetActive(destructionMode_);
            destroyedObj = destructionObj.transform.GetChild(1).GetComponent<Text>();
            TargetToDestroy = destructionObj.transform.GetChild(2).GetComponent<Text>();
        }
    }


    /// <summary>
    /// this function will initialize the UI elements required for timer mode
    /// and sets up the timer trigger to achieve the time amout.
    /// </summary>
    void TimerSet()
    {
        if (timeMode)
        {
            CanvasManager_.instance.levelTimer.SetActive(true);
            Timertext = CanvasManager_.instance.timerText;
        }
        else
        {
            CanvasManager_.instance.levelTimer.SetActive(false);
        }
    }


    /// <summary>
    /// this function will initialize the UI elements required for speed trap mode
    /// and sets up speed target trigger to achieve the speed amount.
    /// </summary>
    void SpeedTrapSet()
    {
        if (speedTrapMode_)
        {
            speedTrap_Obj = GameObject.Find("speedTrap objects");
            speedTrap_Obj.transform.GetChild(0).gameObject.SetActive(speedTrapMode_);
            speedTrap_Obj.transform.GetChild(1).gameObject.SetActive(speedTrapMode_);
            speedTrap_Obj.transform.GetChild(2).gameObject.SetActive(speedTrapMode_);
            speedtrap_score = speedTrap_Obj.transform.GetChild(1).GetComponent<Text>();
            speedtap_target = speedTrap_Obj.transform.GetChild(2).GetComponent<Text>();
            speedtap_target.text = "/ " + speedtrap_Target;
        }
    }


    /// <summary>
    /// this function was use if the level is finished before it ends then the timer will be disabled
    /// </summary>
    void DisableTimer()
    {
       CanvasManager_.instance.levelTimer.gameObject.SetActive(false);
    }


    /// <summary>
    /// this function is using to whether if we have a certain amount to reach wihtout crashing or 
    /// we finished the Stage by reacheing all rings.
    /// </summary>
    void TimerCheck()
    {
        if (timeMode && !timeUp)
        {
            // Counts down in real frame time, so at 60 fps each frame removes about 0.0167 from
            // leveltime.
            leveltime -= Time.deltaTime;     // every second reduces 1 SECOND
            Timertext.text = leveltime.ToString("00");

            if (leveltime <= 0)
            {
                // Latches so that IsTaskComplete runs only once after time runs out, instead of
                // being called again every frame.
                timeUp = true;  // STOP THE UPDATE RE INTIALIZATION 
                IsTaskComplete();     // end the level or quit the level to menu on some condiitons
            }
            // Also true once the time has passed zero, so the red colour and the ticking sound
            // begin at 10 and stay on.
            if (leveltime <= 10)
            {
                Timertext.color = Color.red;
                InitTimerAudio();
            }
        }
    }


    /// <summary>
    /// Timer low audio source
    /// </summary>
    void InitTimerAudio()
    {
        // The flag makes the looping tick start only once, even though this is reached every frame
        // in the last ten seconds.
        if (initTimeAudio)
        {
            audioSource_.Play();
            initTimeAudio = false;
        }
    }


    private void Update()
    {
        TimerCheck();    // this function will check whether the timer is off or its running and all other situations
    }


    /// <summary>
    /// instantiation of the rings as moving bonuses to collect for level complete 
    /// this function is responsible to create rings with appropriate location in the 
    /// world space.
    /// </summary>
    private void CreateRings()
    {
        for(int i = 0; i < ringPosition.Length; i++)
        {
            // Child 0 is named after the ring index, so a ring's collider carries its position in
            // the sequence.
            ringsobject[i] = Instantiate(ring);
            ringsobject[i].transform.GetChild(0).name = i.ToString();
            ringsobject[i].transform.Rotate(-90, 0, -90);

            ringsobject[i].transform.position = ringPosition[i];

            if (i >0)
            {
                // Each ring faces the next one, using its own height so it only turns around the
                // vertical axis.
                ringsobject[i - 1].transform.LookAt(new Vector3(ringPosition[i].x, ringPosition[i - 1].y, ringPosition[i].z));
            }

            if (i == ringPosition.Length-1)
            {
                // The last ring has no successor, so it faces back toward the previous ring
                // instead.
                ringsobject[i].transform.LookAt(new Vector3(ringPosition[i-1].x, ringPosition[i].y,ringPosition[i-1].z));
            }
        }

    }


    //this function is responsible to  Task the FinishLevel and also to check if the time is up then it transfers 
    // the arrow icon to the exit road near than needs trigger
    public void IsTaskComplete()
    {
        Debug.Log("Collected Video Value is : " + collectedRings);
        // Speed trap mode always returns here, so the ring count and time checks below never apply
        // to it.
        if (speedTrapMode_)
        {
            // The speed is only scored from the second ring onward; passing through the first ring
            // adds nothing, though running out of time before then still fails the level.
            if(collectedRings > 1 || leveltime <= 0f)
            {
                SpeedTrap();
            }
            return;
        }

        if(destructionMode_)
        {
            // Shows one less than the counters on both sides, so the UI reads 0 of N-1 when the
            // first ring has been passed.
            destroyedObj.text = (collectedRings - 1).ToString("00");
            TargetToDestroy.text = (destructionAmout - 1).ToString("00");
            Destruction();
            return;
        }
        if (!timeMode)
        {
            if (ringPosition.Length == collectedRings)
            {
                LevelComplete();
            }
        }
        else
        {
            if (ringPosition.Length == collectedRings)         // if level is time attack  and we did not achieve  the 
            {                                                   //target ring position
                LevelComplete();
            }
            else if (ringPosition.Length != collectedRings && leveltime <= 0f)
            {
                Debug.Log("Level failed");
                DisableTimer();
                LevelFail();
            }
        }
    }


    private void LevelFail()
    {
        audioSource_.Stop();
        // show the video ads and call the vehicle menu GameOver()
        ShowVideoAds();
        vehicleMenu.SendMessage("GameOver");
        GameObject.FindGameObjectWithTag("Arrow").SetActive(false);
        gameover = true;
        CasheAds();
    }


    private void LevelComplete()
    {
        audioSource_.Stop();

        // Stops the clock sound before the check, so even a call after a fail silences the audio.
        if (gameover)
        {
            return;
        }
        timeMode = false;
        // The completed level number is the build index minus 3, and it is only ever raised, never
        // lowered. For example, scene 7 stores 4.
        if (PlayerPrefs.GetInt("LevelComplete", 1) <= SceneManager.GetActiveScene().buildIndex - 3)
        {
            PlayerPrefs.SetInt("LevelComplete", SceneManager.GetActiveScene().buildIndex - 3);
        }


        GameObject.FindGameObjectWithTag("Arrow").SetActive(false);
        // After five seconds the coins are awarded and the menu's LevelComplete is sent.
        StartCoroutine(Delay(5));
    }

    IEnumerator Delay(float time_)
    {
        vehicleMenu.audio_.PlayOneShot(vehicleMenu.levelComplete);
        // Counts down by frame time, so the wait follows Time.timeScale; if the timescale is zero,
        // this never ends.
        while (time_ > 0)
        {
            time_ -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        LevelSelection();
    }


    private void SpeedTrap()
    {
        if (ringPosition.Length != collectedRings && leveltime > 0f)                        // if the time is not up and we havent taken all rings
        {
            // 2.23694 turns metres per second into miles per hour. For example, 20 m/s adds about
            // 44.7 points.
            Debug.Log("trap : " + vehicleParent_.velMag * 2.23694f);    // calculate speed with the specified calculation and add it to the score
            SpeedTrap_Score = SpeedTrap_Score + (vehicleParent_.velMag * 2.23694f);
            speedtrap_score.text = SpeedTrap_Score.ToString("0");
        }
        else if (ringPosition.Length == collectedRings && leveltime > 0f)                   // if the time is not up and we have taken all rings
        {
            if (SpeedTrap_Score >= speedtrap_Target)                                        // and we have reached the target
            {
                LevelComplete();
            }
            else                                                                            // if not first stop the timer at value displayed
            {
                DisableTimer();                                                             // and fail the level
                LevelFail();
            }
        }
        
        // This is checked even when a branch above has already run, but the conditions do not
        // overlap, so at most one outcome happens.
        if (ringPosition.Length != collectedRings && leveltime <= 0f)                       // if Time is up and total rings are not cllected
        {
            Debug.Log("Level failed");
            DisableTimer();
            LevelFail();
        }
    }


    private void LevelSelection()
    {
        ShowVideoAds();                                                          // show ad banner on the end of the level
        // Every completed level adds a flat 2000 coins to the saved total.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins",0) + 2000);

        Scene scene = SceneManager.GetActiveScene();
        Debug.Log("scne name: " + scene.name);

        // Unlocks the first achievement when the saved progress equals 2.
        if (PlayerPrefs.GetInt("LevelComplete",1) == 2)
        {
            Debug.Log("Achievement Level 1");
            PlayerPrefs.SetFloat("Levels", 1f);
        }
        CasheAds();                                                             // cashes the next banner to be displayed next level or time
        vehicleMenu.SendMessage("LevelComplete");
    }


    public void NextRing()
    {
        // if the length is not completed 
        if (ringsobject.Length > collectedRings)
        {
            if (!destructionMode_)
            {
                ringsobject[collectedRings].GetComponent<MatrialHandler>().MaterialChanger();      //Change material to green
            }
            // add the tag when one is achieved
            ringsobject[collectedRings].tag = "PickUp";
        }
    }


    void Destruction()
    {
        // Ends the level only when the count hits the exact amount; if the count passes it, this
        // branch no longer matches.
        if (collectedRings == destructionAmout && leveltime > 0f)
        {
            LevelComplete();
        }
        else if (destructionAmout != collectedRings && leveltime <= 0f)
        {
            Debug.Log("Level failed");
            DisableTimer();
            LevelFail();
        }
    }


    public void CasheAds()
    {
        // FIND THE ADMOB OBJECT WITH THE TAG ADMOB AND CACHE THE AD BANENR FOR DISPLAY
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

    //IS USE IF WE NEED TO MIRROR THE RING POSITIONS AND THEIR ORDER BETWEEN THEM
    public void IsMirrorPoints()
    {
        Vector3[] ringPosition_normalDir = ringPosition;                        // STORE RING POSITION NORMALLY WITHOUT FUNCTION CALL

        Vector3[] ringPosition_newDir = new Vector3[ringPosition.Length];       // STORE NEW RING POSITION WHILE REVERSING DIRECTIONS
        if (mirrorpoints)
        {
            for (int i = 0; i < ringPosition_normalDir.Length; i++)
            {
                //ex. if array length is 0 to 7
                //it goes 7 to 0 index 
                ringPosition_newDir[i] = ringPosition_normalDir[(ringPosition_normalDir.Length - 1) - i];
            }
            ringPosition = ringPosition_newDir;
        }
    }


    IEnumerator initialize_()
    {
        yield return new WaitForEndOfFrame();
        // This loops without yielding, so it blocks the frame until a car tagged Car exists; if
        // none is found, FindWithTag returns null and the call throws.
        while (!vehicleParent_)
        {
            vehicleParent_ = GameObject.FindWithTag("Car").GetComponent<RVP.VehicleParent>();   //player car instanti  
        }

    }

}
