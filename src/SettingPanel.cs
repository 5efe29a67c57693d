/*
 * Settings panel that restores sound, quality and shadow choices from PlayerPrefs whenever it is
 * enabled and updates them from button calls. Each option keeps its state in a PlayerPrefs key
 * (Sound, Quality, ShadowToggle) and shows it by giving the chosen button onImage_ and the other
 * offImage_. The public handlers save the new value, then apply it to the audio listener, render
 * settings, quality level or the scene's directional light.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class SettingPanel : MonoBehaviour {

    public Button soundON ;
    public Button soundOFF ;

    public Sprite onImage_, offImage_;

    public Button lowSetting, highSetting;

    public Button shadowOn, shadowOff;
    Cubemap cube_Map;
    public Text coinText ;
    public Text gemText ;

    /// <summary>
    /// Only when set are the coin and gem totals refreshed on enable.
    /// </summary>
    public bool isMainMenu ;




    private void OnEnable()
    {

        if (isMainMenu)
        {
            coinText.text = PlayerPrefs.GetInt("Coins").ToString();
            gemText.text = PlayerPrefs.GetInt("Gems").ToString();
        }

        // Shadows and sound default to on when their key is unset; going through the public shadow
        // handlers here also plays the click clip and rewrites ShadowToggle.
        if (PlayerPrefs.GetInt("ShadowToggle", 1) == 1)
        {
            ShadowChangeOn();
        }
        else
        {
            ShadowChangeOff();
        }

        SoundStatus();
        Qualitysetter_();
    }

    void SoundStatus()
    {
        
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {


            soundON.gameObject.GetComponent<Image>().sprite = onImage_;
            soundOFF.gameObject.GetComponent<Image>().sprite = offImage_;
            AudioListener.volume = 1;
        }
        else
        {
            
            AudioListener.volume = 0;
           
            // Only the muted branch activates soundOFF; the unmuted branch leaves its active state
            // as it is.
            soundOFF.gameObject.SetActive(true);
            soundON.gameObject.GetComponent<Image>().sprite = offImage_;
            soundOFF.gameObject.GetComponent<Image>().sprite = onImage_;
          

        }
    }


    public void Sound(bool on)
    {

        // A true argument mutes: it saves Sound as 0, disables the main camera's AudioListener and
        // drops volume to 0; false does the reverse.
        if (on)
        {
            AudioClip Click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(Click, Camera.main.transform.position);
                   

            PlayerPrefs.SetInt("Sound", 0);
            GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
           

            soundON.gameObject.GetComponent<Image>().sprite = offImage_;
            soundOFF.gameObject.GetComponent<Image>().sprite = onImage_;
            AudioListener.volume = 0;

        }

        if (!on)
        {
            AudioClip Click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(Click, Camera.main.transform.position);
                      

            soundON.gameObject.GetComponent<Image>().sprite = onImage_;
            soundOFF.gameObject.GetComponent<Image>().sprite = offImage_;
            PlayerPrefs.SetInt("Sound", 1);
            GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
            AudioListener.volume = 1;
        }
    }



    public void qualiySetting_(int index)
    {
        AudioClip Click = Resources.Load("click4") as AudioClip;
        AudioSource.PlayClipAtPoint(Click, Camera.main.transform.position);

       
        // The index is stored before applying because Qualitysetter_ reads it back from
        // PlayerPrefs.
        PlayerPrefs.SetInt("Quality", index);
        Qualitysetter_();
    }



    void Qualitysetter_(){
        // An unset Quality reads as 0. Index 0 clears the custom reflection and 2 uses the loaded
        // cubemap; any other index, such as 1, leaves reflections and button sprites unchanged but
        // still sets the quality level.
        if (PlayerPrefs.GetInt("Quality") == 0)
        {
            cube_Map = Resources.Load("HDRStudioCubeMap") as Cubemap;
            RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
            RenderSettings.customReflection = null;
            lowSetting.gameObject.GetComponent<Image>().sprite = onImage_;
            highSetting.gameObject.GetComponent<Image>().sprite = offImage_;

        }
        else if (PlayerPrefs.GetInt("Quality") == 2)
        {
            cube_Map = Resources.Load("HDRStudioCubeMap") as Cubemap;
            RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
            RenderSettings.customReflection = cube_Map;
            lowSetting.gameObject.GetComponent<Image>().sprite = offImage_;
            highSetting.gameObject.GetComponent<Image>().sprite = onImage_;
        }
        // Passing true applies expensive changes such as anti-aliasing at once.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality"), true);

    }


    public void ShadowChangeOff()
    {

        AudioClip Click = Resources.Load("click4") as AudioClip;
        AudioSource.PlayClipAtPoint(Click, Camera.main.transform.position);

        // The light is looked up as "Directional light" first, then "Directional Light"; one of
        // the two must exist or the component access throws.
        if (GameObject.Find("Directional light") == null)
        {

            GameObject.Find("Directional Light").gameObject.GetComponent<Light>().shadows = LightShadows.None;

        }
        else
        {
            GameObject.Find("Directional light").gameObject.GetComponent<Light>().shadows = LightShadows.None;
        }

        PlayerPrefs.SetInt("ShadowToggle", 0);


        shadowOn.gameObject.GetComponent<Image>().sprite = offImage_;
        shadowOff.gameObject.GetComponent<Image>().sprite= onImage_;

    }

    /// <summary>
    /// Mirrors ShadowChangeOff with soft shadows and ShadowToggle set to 1.
    /// </summary>
    public void ShadowChangeOn()
    {

        AudioClip Click = Resources.Load("click4") as AudioClip;
        AudioSource.PlayClipAtPoint(Click, Camera.main.transform.position);


        if (GameObject.Find("Directional light") == null)
        {

            GameObject.Find("Directional Light").gameObject.GetComponent<Light>().shadows = LightShadows.Soft;

        }
        else
        {
            GameObject.Find("Directional light").gameObject.GetComponent<Light>().shadows = LightShadows.Soft;
        }

        PlayerPrefs.SetInt("ShadowToggle", 1);


        shadowOn.gameObject.GetComponent<Image>().sprite = onImage_;
        shadowOff.gameObject.GetComponent<Image>().sprite = offImage_; 

    }







}
