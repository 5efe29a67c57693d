/*
 * Holds back the ads object, CB and the Splash component until consent is stored. Once
 * ConsentPopUp is 1 in PlayerPrefs, it turns them on and hides itself, either when enabled or
 * right after the player accepts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConscentPopup : MonoBehaviour
{
    public GameObject ads;
    public GameObject CB;
    public Splash camera_;

    private void OnEnable()
    {
        InitPopup();
    }

    private void InitPopup()
    {
        if (PlayerPrefs.GetInt("ConsentPopUp", 0) == 1)
        {
            ads.SetActive(true);
            CB.SetActive(true);
            camera_.enabled = true;
            gameObject.SetActive(false);
            Debug.Log("main menu loading");
        }
    }


    /// <summary>
    /// The flag is stored before the check, so the popup closes at once and later runs skip it on
    /// enable.
    /// </summary>
    public void ConscentAccept()
    {
        PlayerPrefs.SetInt("ConsentPopUp", 1);
        InitPopup();
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/2018/04/privacy-policy.html");
    }
}
