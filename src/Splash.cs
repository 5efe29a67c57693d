using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The splash camera's script. ConscentPopup enables it once consent is stored, and it then opens
/// the main menu.
/// </summary>
public class Splash : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene("Main Menu");
    }
}
