/*
 * Drives the in-race touch UI. It stores clamped pedal, steering and boost values, switches
 * between tilt and button steering, toggles pause with Escape, and forwards repair, flip and
 * steering commands to the car found by tag. Start reads the saved control mode from PlayerPrefs
 * and sets the button highlights. It then waits until the end of the first frame to find the
 * object tagged "Car" and pass it the tilt setting. Ad cache and show requests go by SendMessage
 * to an object tagged "admob", and only when the IsFirstRun pref is nonzero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace RVP
{
	[DisallowMultipleComponent]
	[AddComponentMenu("RVP/Input/Mobile Input Setter", 1)]
	public class MobileInput : MonoBehaviour
	{
		public GameObject pausePanel;
		public ScreenOrientation screenRot = ScreenOrientation.LandscapeLeft;
		GameObject car;
		public GameObject leftButton;
		public GameObject rightButton;
		bool check;
		public bool _Accelerometer = false;
		bool aclDesable = false;
		bool canPlayAds;
		[System.NonSerialized]
		public float accel, brake, steer, ebrake;
		[System.NonSerialized]
		public bool boost;
		public Button tiltCtrl;
		public Button buttonCtrl;

		void Start()
		{
			// Only build indexes 13, 23, 33 and 43 send analytics; for index 23 the loop matches
			// at i = 20, and AnalyticsSend passes 20 on.
			for (int i = 10; i <= 40; i = i + 10) 
			{
				if (SceneManager.GetActiveScene().buildIndex - 3 == i)
				{
					AnalyticsSend ();
				}
			}
			// A missing IsFirstRun key reads as 0 and leaves canPlayAds false, which turns
			// CasheAds, showad and ShowVideoAds into log-only calls.
			if (PlayerPrefs.GetInt ("IsFirstRun", 0) != 0) 
			{
				Debug.Log("Ads Active");
				canPlayAds = true;
			}
			else 
			{
				Debug.Log("Ads Not Active");
			}
			CasheAds();
			// Reapplies the saved mode, defaulting to Button, and saves it again; ControlsInit
			// must come after, because it reads the pref that SetControl just wrote.
			SetControl (PlayerPrefs.GetString ("GameMode", "Button"));
			check = true;
			ControlsInit();

			StartCoroutine(FindCar());
		}
		IEnumerator FindCar()
		{
			// car stays null until this frame ends, so RepairCar, Resetpos and the steering
			// forwards would throw if called earlier.
			yield return new WaitForEndOfFrame();
			car = GameObject.FindGameObjectWithTag("Car");
			// Hands the saved steering mode to the car, as PausePanelControl does.
			car.GetComponent<MobileInputGet> ().useAccelerometer = _Accelerometer;
		}
		public void CamSlider()
		{//for slider for cam rotation value
			float camSwingControl = GameObject.Find("Slider").gameObject.GetComponent<Slider>().value;
			GameObject.Find ("Main Camera").gameObject.GetComponent<BasicCameraInput> ().CameraControl (camSwingControl); 
		}
		void Update()
		{//pause game in pause mode on back pressed 
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				AudioClip clip = Resources.Load("click4") as AudioClip; 
				AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
				pausePanel.SetActive (!pausePanel.activeSelf);
				// Any time scale other than exactly 1 becomes 1, so after Pause sets 0 and shows
				// the panel, Escape hides the panel and resumes at 1.
				if (Time.timeScale == 1) 
				{
					Time.timeScale = 0;
				}
				else 
				{
					Time.timeScale = 1;
				}
			}
		}

		public void SetAccel(float f) 
		{//GamePad function
			// Clamps to 0..1, so 1.4 becomes 1 and -0.2 becomes 0.
			accel = Mathf.Clamp01(f);
		}

		public void SetBrake(float f)
		{
			brake = Mathf.Clamp01(f);
		}

		public void SetSteer(float f)
		{
			steer = Mathf.Clamp(f, -1f, 1f);
		}

		public void SetEbrake(float f)
		{
			ebrake = Mathf.Clamp01(f);
		}

		public void SetBoost(bool b)
		{
			// Pressing boost forces accel to 1; releasing it sets accel to 0, whatever SetAccel
			// last received.
			SetAccel(1);
			boost = b;
			if(!boost)
				SetAccel(0);
		}

	
		public void Pause()
		{
			showad ();
			CasheAds ();
			AudioClip clip = Resources.Load("click4") as AudioClip; 
			AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
			Time.timeScale = 0;
			pausePanel.SetActive (true);

		}
		public void RepairCar() 
		{
			showad ();
			car.GetComponent<VehicleDebug> ().RepairCar ();
			// Feeds the "CarRepaired" achievements, as PausePanel.Restart counts restarts.
			PlayerPrefs.SetFloat("CarRepaired", PlayerPrefs.GetFloat("CarRepaired", 0) + 1);
			CasheAds ();
		}
		public void Resetpos() 
		{
			ResetCarPos();
		}
		void ResetCarPos()
		{
			showad ();
			car.GetComponent<VehicleDebug> ().FlipVehicle (); 
			CasheAds ();
		}

		public void LR_Control(float _setSteer)
		{//button control for car
			// Goes straight to the car's VehicleParent and bypasses the steer field that SetSteer
			// and SetSteerWheel fill.
			car.GetComponent <VehicleParent> ().SetSteer (_setSteer);

		}
		public void SetSteerWheel(float setSteeer_)
		{//tilt control for car 

			steer = Mathf.Clamp(setSteeer_, -1f, 1f);
		}
		public void Air_LR_Control(float _airSteer) 
		{
			
			car.GetComponent <VehicleParent> ().SetRoll (_airSteer);
		}
		/// <summary>
		/// Changes only the field and the buttons, not the car. A mode other than Tilt or Button
		/// leaves both untouched but is still saved, and ControlsInit then treats it as Button.
		/// </summary>
		public void SetControl(string mode)//for control mode tilt button
		{
			AudioClip clip = Resources.Load("click4") as AudioClip; 
			AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
			if (mode == "Tilt")
			{
				leftButton.SetActive (false);
				rightButton.SetActive (false);
				_Accelerometer = true;
			} 
			else if (mode == "Button") 
			{
				_Accelerometer = false;
				leftButton.SetActive (true);
				rightButton.SetActive (true);
			}
			PlayerPrefs.SetString ("GameMode", mode);
		}
		/// <summary>
		/// Also updates the car's MobileInputGet directly and refreshes the highlights, so it needs
		/// the car found by FindCar.
		/// </summary>
		public void PausePanelControl(string mode)// for control mode tilt Button
		{
			AudioClip clip = Resources.Load("click4") as AudioClip; 
			AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
			if (mode == "Tilt") 
			{
				leftButton.SetActive (false);
				rightButton.SetActive (false);
				car.GetComponent<MobileInputGet> ().useAccelerometer = true;
			}
			else if (mode == "Button")
			{
				_Accelerometer = false;
				leftButton.SetActive (true);
				rightButton.SetActive (true);
				car.GetComponent<MobileInputGet> ().useAccelerometer = false;
			}
			PlayerPrefs.SetString ("GameMode", mode);
			ControlsInit ();
		}

		public void CasheAds()
		{//cache ads from admob class
			if (!canPlayAds) 
			{
				Debug.Log("Ads Not Active");
				return;
			}
			GameObject obj = GameObject.FindGameObjectWithTag ("admob");
			if (obj != null) 
			{	
				obj.SendMessage ("CacheInterstitialNew");
			}


		}
		public void ShowVideoAds()
		{
			if (!canPlayAds) 
			{
				Debug.Log("Ads Not Active");
				return;
			}
			GameObject obj = GameObject.FindGameObjectWithTag ("admob");
			if (obj!=null) 
			{	
				obj.SendMessage ("ShowVideoAdsAchievement");
			}


		}
		public void showad() 
		{
			if (!canPlayAds) 
			{
				Debug.Log("Ads Not Active");
				return;
			}
			GameObject obj = GameObject.FindGameObjectWithTag ("admob");
			if (obj!=null) 
			{
				obj.SendMessage ("ShowAdsMainMenu");
			}
		
		}
		public void AnalyticsSend() // send analytic on game on
		{
			// Unlike the ad methods, this skips the canPlayAds check and sends the level number
			// computed as in Start.
			GameObject obj = GameObject.FindGameObjectWithTag ("admob");
			if (obj!=null) 
			{	
				obj.SendMessage ("SendAnalytics",SceneManager.GetActiveScene().buildIndex - 3);
			}
		}

		void ControlsInit()
		{//control the color of button active not active 
			// The active control keeps full alpha and the other is dimmed to 0.6; any saved value
			// but Tilt counts as Button.
			Vector4 c = new Vector4 (1f, 1f, 1f, 1f);
			Vector4 t = new Vector4 (1f, 1f, 1f, 0.6f);
			if (PlayerPrefs.GetString ("GameMode") == "Tilt") {
				buttonCtrl.gameObject.GetComponent<Image> ().color = t;
				tiltCtrl.gameObject.GetComponent<Image> ().color = c;
			} else {
				tiltCtrl.gameObject.GetComponent<Image> ().color = t;
				buttonCtrl.gameObject.GetComponent<Image> ().color = c;
			}

		}
	}
}
