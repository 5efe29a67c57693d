/*
 * Buttons for the level-complete popup. Each scene change first sets Time.timeScale back to 1 so
 * the next scene does not start paused. Ads are requested by SendMessage to an object tagged
 * "admob" when one is present. button2x grants 2000 more Coins, sets the reward label and hides
 * itself, so it works once per popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class WinPopUp : MonoBehaviour
{
    public Text rewardText;
    public Button btn2x;

    /// <summary>
    /// An interstitial is cached as soon as the popup starts.
    /// </summary>
    private void Start()
    {
        CasheAds ();
    }

    public void LevelScreen()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Level Selection");
    }

    public void Restart()
    {
        ShowVideoAds();
        Time.timeScale = 1;
        // Reloads the current scene by its build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Home()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Main Menu");
    }

    public void button2x()
    {
        ShowVideoAds();
        CasheAds ();
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 2000);
        rewardText.text = "4000";
        btn2x.gameObject.SetActive(false);
    }		
	
	public void CasheAds()
	{
		GameObject gameObj; 
		gameObj = GameObject.FindGameObjectWithTag("admob");
		if(gameObj != null)
		{
			gameObj.SendMessage("CacheInterstitialNew");

		}
	}
	public void ShowVideoAds()
	{
		GameObject gameObj;
		gameObj = GameObject.FindGameObjectWithTag("admob");
		if(gameObj != null)
		{
			gameObj.SendMessage("ShowVideoAdsAchievement");
		}
	}
	public void showad()
	{

		GameObject gameObj;
		gameObj = GameObject.FindGameObjectWithTag("admob");
		if(gameObj != null)
		{
			gameObj.SendMessage("ShowAdsMainMenu");
		}
	}
}
