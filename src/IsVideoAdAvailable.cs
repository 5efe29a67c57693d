/*
 * Polls the object tagged "admob" each second and enables adsButton only while its adshandler
 * reports a video ad; with isCanvasGroup set, the CanvasGroup shows alpha 1 or 0.5 to match.
 */
using UnityEngine;
using UnityEngine.UI;
public class IsVideoAdAvailable : MonoBehaviour {


	private GameObject admob_;

	public Button adsButton;

	public bool isCanvasGroup;
	void Start(){
		// Found only once, so an ads object created after Start stays unseen.
		admob_ = GameObject.FindGameObjectWithTag ("admob");
		InvokeRepeating ("checkforvads", 0, 1.0f);
	}


	void checkforvads(){
		if (admob_ != null) {
			if(isCanvasGroup && admob_.GetComponent<adshandler>().HasVideoAdsAchievement() == true){
				GetComponent<CanvasGroup> ().alpha = 1.0f;
			}
			else if (isCanvasGroup){
				GetComponent<CanvasGroup> ().alpha = 0.5f;
			}
			adsButton.interactable = admob_.GetComponent<adshandler> ().HasVideoAdsAchievement ();
		} else {
			if (isCanvasGroup) {
				GetComponent<CanvasGroup> ().alpha = 0.5f;
			}
			adsButton.interactable = false;
		}
	}
}
