using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is resposble for level handling and its selcetion if the level ie avaialbe it will be triggered to next step of selection
/// </summary>
 
public class ModeSelection : MonoBehaviour
{
    public Text coinsText;                   // text to display the total amount of coins earned by the user
    public Text gemText;                     // another currency in the game earned by the game to a certain level

    /// <summary>
    /// Runs each time the panel is shown, so the totals reflect coins earned since it was last
    /// opened.
    /// </summary>
    void OnEnable()
    {
        UpdateCoins();
    }


    /// <summary>
    /// this will update coins and gems according to the reward and player prefs
    /// </summary>
    /// 
    public void UpdateCoins()
    {
        coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        gemText.text = PlayerPrefs.GetInt("Gems", 0).ToString();
    }
}
