/*
 * Runs the in-level HUD. On start it shows or hides the cash and stunt-score widgets from the
 * stored stunt flag. At the end of the first frame it finds the LevelManager and the car tagged
 * "Car", then sets up the buttons for the stored game mode. The skip, gem-skip and respawn actions
 * place the car at entries of LevelManager.ringPosition indexed by collectedRings. Ad requests go
 * by SendMessage to an object tagged "admob" when one exists. The gem balance lives in PlayerPrefs
 * under "Gems", and other scripts reach this HUD through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CanvasManager_ : MonoBehaviour {
	/// <summary>
	/// The slot is filled only when empty or when its occupant has been destroyed, because the
	/// check uses Unity's null test; a second copy that wakes while the first is alive leaves it
	/// unchanged.
	/// </summary>
	public static CanvasManager_ instance = null;

	public Button skipbtn;
	public Button skipBtn_Gem;
	public Button respawnToCheckPoint_Btn;
	public Button resetPos_Btn;
	public Button pauseButton;

	public GameObject losePopup;
	public GameObject completePopup;
	public GameObject HUD_;

	private GameObject car_;
	private LevelManager levelmanager_;
	private RVP.MobileInput mobileInput_;

	public Text gemText;
	public Text timerText;
	public GameObject stuntScore;
	public GameObject cashObject;
	public GameObject levelTimer;

	private void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// InitValues waits until the end of the first frame, so its lookups see objects created in
		// other Start methods; until then levelmanager_ and car_ are null, which is why the skip
		// and respawn methods look them up again.
		StartCoroutine(InitValues());

		if (PlayerPrefs.GetInt("IsStuntMode") == 1)
        {
			cashObject.SetActive(true);
			stuntScore.SetActive(true);
			CashUpdate();
		}
		else
        {
			cashObject.SetActive(false);
			stuntScore.SetActive(false);
		}
	}

	public void CashUpdate()
    {
		// A missing Gems key shows as 0.
		gemText.text = PlayerPrefs.GetInt("Gems",0).ToString();
    }

	IEnumerator InitValues()
	{
		yield return new WaitForEndOfFrame();
		levelmanager_ = FindObjectOfType<LevelManager> ();
		mobileInput_ = gameObject.GetComponent<RVP.MobileInput> ();
		car_ = GameObject.FindGameObjectWithTag ("Car");

		string gameMode;

		// While IsFirstRun is 0 or absent, the stored Mode is ignored and the welcome layout is
		// used.
		if(PlayerPrefs.GetInt("IsFirstRun",0) == 0)
        {
			gameMode = "WelcomeLevel";
        }
        else
        {
			gameMode = PlayerPrefs.GetString("Mode");
		}

		HudInit(gameMode);
	}

	void HudInit(string gameMode)
	{
		// Any other mode string leaves every button as placed in the scene, and only WelcomeLevel
		// hides the pause button.
		switch (gameMode)
		{
			case "Free":

				Debug.Log("HUD Init Stunt Mode");

				skipbtn.gameObject.SetActive(false);
				respawnToCheckPoint_Btn.gameObject.SetActive (false);
				resetPos_Btn.gameObject.SetActive (true);
				break;


			case "Career":
				
				skipbtn.gameObject.SetActive(true);
				respawnToCheckPoint_Btn.gameObject.SetActive (true);
				resetPos_Btn.gameObject.SetActive (false);
				break;

			case "WelcomeLevel":

				skipbtn.gameObject.SetActive(false);
				respawnToCheckPoint_Btn.gameObject.SetActive(false);
				resetPos_Btn.gameObject.SetActive(false);
				pauseButton.gameObject.SetActive(false);
				break;
		}
	}

    public void GameOver()
    {
		losePopup.SetActive (true);
		HUD_.SetActive (false);
    }

    public void LevelComplete()
    {
		completePopup.SetActive (true);
		HUD_.SetActive (false);

	}

	/// <summary>
	/// The ad request and the move run side by side: the car is moved two seconds later whatever
	/// the ad does, and a new interstitial is cached straight away.
	/// </summary>
	public void SkipBtn()
	{
		ShowVideoAds ();
		StartCoroutine (CanSkip ());
		CasheAds ();
	}

	IEnumerator CanSkip()
	{
		yield return new WaitForSeconds (2f);

		if (levelmanager_ == null) {
			levelmanager_ = FindObjectOfType<LevelManager> ();
		}

		if (car_ == null) {
			car_ = GameObject.FindGameObjectWithTag ("Car");
		}

		// The target is the ring whose index equals collectedRings; for example, with 2 collected
		// the car lands on ringPosition[2] and takes the rotation of ringsobject[2].
		car_.transform.position = levelmanager_.ringPosition [levelmanager_.collectedRings];
		car_.transform.rotation = levelmanager_.ringsobject [levelmanager_.collectedRings].transform.rotation;

		// At the last index the car is turned 180 degrees about its up axis from the ring's
		// rotation.
		if (levelmanager_.collectedRings == levelmanager_.ringPosition.Length - 1) {
			car_.transform.Rotate (0, 180, 0);
		} else {
			car_.transform.Rotate (0, 0, 0);
		}

		SkipButtonDisable ();
	}

	/// <summary>
	/// Does the same move as CanSkip, but immediately and for a gem. Away from the last ring, the
	/// heading comes from the neighbouring ring positions.
	/// </summary>
	public void skipCheckPoint_Gem()
	{
		if (levelmanager_ == null) {
			levelmanager_ = FindObjectOfType<LevelManager> ();
		}

		if (car_ == null) {
			car_ = GameObject.FindGameObjectWithTag ("Car");
		}

		car_.transform.position = levelmanager_.ringPosition [levelmanager_.collectedRings];

		if (levelmanager_.collectedRings != levelmanager_.ringPosition.Length - 1) {
			Debug.Log("Collected Ring Value equal");
			// Heading is taken from the ring before to the ring after the target ring; with 3
			// rings collected it aims from ring 2 to ring 4, and with none from ring 0 to ring 1.
			Vector3 relativePos = levelmanager_.ringPosition[(levelmanager_.collectedRings+1)] - levelmanager_.ringPosition[Mathf.Max(levelmanager_.collectedRings-1, 0)];
			car_.transform.rotation = Quaternion.LookRotation(relativePos, RVP.GlobalControl.worldUpDir);
		} else {
			Debug.Log("Collected Ring Value Not equal");
			car_.transform.rotation = levelmanager_.ringsobject [levelmanager_.collectedRings].transform.rotation;
		}

		if (levelmanager_.collectedRings == levelmanager_.ringPosition.Length - 1) {
			car_.transform.Rotate (0, 180, 0);
		} else {
			car_.transform.Rotate (0, 0, 0);
		}

		// Charges one gem. The balance check is left to SkipPopUp, which makes this button
		// non-interactable below 1 gem.
		PlayerPrefs.SetInt ("Gems", PlayerPrefs.GetInt ("Gems") - 1);

		SkipButtonDisable();
	}

    /// <summary>
    /// Hides the video skip button once collectedRings reaches the last index, for example at 4
    /// when there are 5 ring positions.
    /// </summary>
    public void SkipButtonDisable()
    {
		Debug.Log("Collected : " + levelmanager_.collectedRings);
		if(levelmanager_.collectedRings == levelmanager_.ringPosition.Length - 1)
        {
			skipbtn.gameObject.SetActive(false);
        }
	}

	public void RespawnTocheckpoint()
	{
		showad ();
		CasheAds ();
		if (levelmanager_ == null) {
			levelmanager_ = FindObjectOfType<LevelManager>();
		}

		if(car_ == null)
		{
			car_ = GameObject.FindGameObjectWithTag ("Car");
		}


		// With more than one ring collected, the car is stopped, placed 2 units above ring
		// collectedRings - 1 and aimed at ring collectedRings. With 0 or 1 collected, it goes back
		// to ring 0 with that ring's rotation and keeps its velocity.
		if(levelmanager_.collectedRings > 1)
		{
			// Both velocities are cleared before the teleport so the car carries no momentum into
			// the respawn.
			car_.GetComponent<Rigidbody>().velocity = Vector3.zero;
			car_.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			car_.transform.position = levelmanager_.ringPosition[levelmanager_.collectedRings - 1];
			Vector3 pos = car_.transform.position;
			pos.y = pos.y + 2;
			car_.transform.position = pos;
			Vector3 relativePos = levelmanager_.ringPosition[levelmanager_.collectedRings] - levelmanager_.ringPosition[levelmanager_.collectedRings - 1];
			Quaternion rotation = Quaternion.LookRotation(relativePos,RVP.GlobalControl.worldUpDir);
			car_.transform.rotation = rotation;
		}
		else
		{
			car_.transform.position = levelmanager_.ringPosition[0];
			car_.transform.rotation = levelmanager_.ringsobject[0].transform.rotation;
		}
	}

	public void GameObject_On(GameObject target)
    {
		target.SetActive(true);
    }

	public void GameObject_Off(GameObject target)
	{
		target.SetActive(false);
	}

	/// <summary>
	/// The gem skip costs one gem, so its button is interactable only when the stored balance is 1
	/// or more.
	/// </summary>
	public void SkipPopUp()
	{
		if (PlayerPrefs.GetInt ("Gems") < 1) {
			skipBtn_Gem.interactable = false;
		} else {
			skipBtn_Gem.interactable = true;
		}
	}

	/// <summary>
	/// Each ad helper looks up the "admob" object on every call and does nothing if none is in the
	/// scene; the receiver needs a method of the sent name.
	/// </summary>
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
