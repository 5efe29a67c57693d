using UnityEngine;

using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This Class is resposible for initializing variables for loading screen after initialization 
/// trigger the event through the perticular trigger and then process the desired functions 
/// thus loading screen is a call back class whose function is called and processed.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public string sceneindex;
    public Image slider;
    public GameObject loading;

    public void LoadLevel(int sceneindex)
    {
        StartCoroutine(LoadAsyncrounus(sceneindex));
    }

    IEnumerator LoadAsyncrounus(int index)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(index);
        while (!operation.isDone)
        {
            // Unity's progress stops at 0.9 until activation, so dividing by 0.9 lets the bar fill
            // to 1. For example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress/0.9f);
            slider.fillAmount = progress;
            yield return null;
        }
    }
}
