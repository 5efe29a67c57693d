/*
 * Steps the menu back one screen on each Escape press, playing the main menu's click sound for
 * every panel it closes. The checks run in order, and each reads state before later blocks change
 * it, so closing settings reopens the main menu's first child without also toggling the quit panel
 * on that same press.
 */
using UnityEngine;

public class BackButtonInput : MonoBehaviour {

	public GameObject achievementPanel;
	public GameObject carSelection;
	public GameObject modeSelection;
	public GameObject settingPanel;
	public GameObject quitPanel;
	AudioSource audio_;
	public GameObject mainMenu;

	void Start () 
	{
		// Every Escape branch plays this source, so mainMenu needs an AudioSource component.
		audio_ = mainMenu.GetComponent<AudioSource>();
	}

	void Update() {

		if (Input.GetKeyDown (KeyCode.Escape)) {

			if (mainMenu.transform.GetChild (0).gameObject.activeSelf) 
			{
				audio_.Play();
				quitPanel.SetActive (!quitPanel.activeSelf);
			}

			if (settingPanel.gameObject.activeSelf) 
			{
				audio_.Play();
				settingPanel.gameObject.SetActive (!settingPanel.activeSelf);
				mainMenu.transform.GetChild (0).gameObject.SetActive (true);

			}

			if (carSelection.gameObject.activeSelf) 
			{
				audio_.Play();
				carSelection.gameObject.SetActive (!carSelection);
				mainMenu.transform.GetChild (0).gameObject.SetActive (true);
			}
			if (modeSelection.gameObject.activeSelf) 
			{
				audio_.Play();
				modeSelection.gameObject.SetActive (!modeSelection.activeSelf);
				carSelection.gameObject.SetActive (true);
			}
			if (achievementPanel.transform.GetChild (0).gameObject.activeSelf) 
			{
				audio_.Play();
				achievementPanel.transform.GetChild (0).gameObject.SetActive (!achievementPanel.transform.GetChild (0).gameObject.activeSelf);
				mainMenu.transform.GetChild (0).gameObject.SetActive (true);
			}
		}
	}
}
