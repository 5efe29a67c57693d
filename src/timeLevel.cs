/*
 * Runs a countdown for timed levels. Awake pauses the game with the welcome popup shown and gives
 * the spawn point to VehicleMenu. isLevelStarted closes the popup and unpauses, after which Update
 * counts levelTime down to 0. With 10 seconds or less left the text turns red and a looping
 * ticking clip starts once; at 0 the home popup shows, 5000 Coins are added and the clip stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class timeLevel : MonoBehaviour
{
    public GameObject welcomePopUp;
    public GameObject goToHomePopUp;
    public Text timerText;
    public GameObject timerObject;
    public float levelTime;
    float startLevelTime;

    public bool levelStarted;

    public bool levelStatus;

    public Canvas canvas_;

    private AudioSource audioSource_;

    bool initTimeAudio = true;

    public Vector3 playerPosition;
    public Vector3 playerRotation;

    // Runs in Awake, so the spawn point is set before VehicleMenu spawns the car in its Start.
    void Awake()
    {
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }

        audioSource_ = GetComponent<AudioSource>();
        audioSource_.loop = true;
        // The clip is loaded from Resources by name.
        AudioClip clip = Resources.Load("clock_ticking") as AudioClip;
        audioSource_.clip = clip;

        welcomePopUp.SetActive(true);
        // The "00" format rounds to whole seconds with at least two digits, so 7.6 shows as "08".
        timerText.text = levelTime.ToString("00");
        startLevelTime = levelTime;

        canvas_.GetComponent<RVP.VehicleMenu>().spawnPoint = playerPosition;
        canvas_.GetComponent<RVP.VehicleMenu>().spawnRot = playerRotation;
        
        // With timeScale at 0, Time.deltaTime is 0, so nothing counts down until isLevelStarted
        // sets it back to 1.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {

        if (!levelStarted) 
            return;


        levelTime = levelTime - Time.deltaTime;
        // The clamp keeps the value between 0 and the starting time, so the display stops at 00
        // instead of going negative.
        levelTime = Mathf.Clamp(levelTime, 0, startLevelTime);
        timerText.text = levelTime.ToString("00");

        // Once levelStatus is true, the popup and reward code never runs again, though the text
        // keeps updating.
        if (!levelStatus)
        {
            if (levelTime <= 0)
            {
                levelStatus = true;
                goToHomePopUp.SetActive(true);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 5000);
                audioSource_.Stop();
            }  
            // This also holds at 0, but once the clip has started InitTimerAudio does nothing, so
            // the clip stopped at 0 is not restarted here.
            if (levelTime <= 10)
            {
                timerText.color = Color.red;
                InitTimerAudio();
            }
        }
    }

    void InitTimerAudio()
    {
        if (initTimeAudio)
        {
            audioSource_.Play();
            initTimeAudio = false;
        }
    }

    public void isLevelStarted(bool value)
    {
        levelStarted = value;
        welcomePopUp.SetActive(false);
        timerObject.SetActive(true);
        Time.timeScale = 1;
    }
}
