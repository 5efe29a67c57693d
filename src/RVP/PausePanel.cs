/*
 * Handles the in-level pause menu: resume, restart and return home, each with a click sound, plus
 * ad requests sent by SendMessage to the object tagged "admob". Awake asks for an interstitial to
 * be cached, and Start applies the saved sound setting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
namespace RVP
{
    public class PausePanel : MonoBehaviour
    {

        void Awake()
        {
            CasheAds();
        }
        void Start()
        {
            soundStatus();
        }
        public void Resume()
        {
            AudioClip click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            // Time.timeScale is global and survives scene loads, so each exit path sets it back to
            // 1.
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }
        public void Restart()
        {
            AudioClip click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            // LoadScene finishes on the next frame, so this counter write still runs; it feeds the
            // "LevelRestarted" achievements.
            PlayerPrefs.SetFloat("LevelRestarted", PlayerPrefs.GetFloat("LevelRestarted", 0) + 1);
        }
        public void Home()
        {
            AudioClip click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            Time.timeScale = 1;
            SceneManager.LoadScene("Main Menu");
        }
        void soundStatus()
        {
            // A missing "Sound" key reads as 1, so sound is on by default; the setting is applied
            // as global listener volume.
            if(PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }
        }
        public void CasheAds()
        {
            GameObject ads;
            ads = GameObject.FindGameObjectWithTag("admob");
            if (ads != null)
            {
                // Called by method name, so the receiving script is not referenced at compile
                // time.
                ads.SendMessage("CacheInterstitialNew");//cache the ads here...
            }
        }
        public void ShowVideoAds()
        {
            GameObject ads;
            ads = GameObject.FindGameObjectWithTag("admob");
            if (ads != null)
            {
                ads.SendMessage("ShowVideoAdsAchievement");
            }
        }
        public void showad()
        {
            GameObject ads;
            ads = GameObject.FindGameObjectWithTag("admob");
            if (ads != null)
            {
                ads.SendMessage("ShowAdsMainMenu");
            }
        }

    }
}
