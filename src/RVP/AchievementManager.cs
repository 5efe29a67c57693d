/*
 * Runs a tiered achievement system stored in PlayerPrefs. Each tier has three slots; slot i at
 * tier t shows catalogue entry 3 × t + i from AchievementsData, with progress under each entry's
 * playerPref_ key and collection under "Achievement<i>". Slot objects named "0", "1" and "2" call
 * Cash and IsTierComplete after a collect. When all three flags are set, IsTierComplete calls
 * TierComplete, which raises "TierNo", clears the flags, refreshes the slots and grants 6 gems. A
 * paid skip runs SkipObject, SkipPopUP and skipButton in that order, and the "Skip" key keeps the
 * gem bonus from being paid for a tier finished by skipping.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RVP
{
    public class AchievementManager : MonoBehaviour
    {
        /// <summary>
        /// One catalogue entry: the task text, the coin reward, and the threshold that the float
        /// progress stored under playerPref_ must reach. Several entries share a key with rising
        /// thresholds, e.g. "CarRepaired" at 5, 15, 30, 50 and 70, so one counter carries across
        /// tiers.
        /// </summary>
        [System.Serializable]

        public struct Achievement
        {
            public string statement_;
            public int reward_;
            public int achievementValue;
            public string playerPref_;
        }
        /// <summary>
        /// When set, Start deletes every PlayerPrefs key, but only after IsTierComplete has already
        /// run on the old values.
        /// </summary>
        public bool Ppref_ReSetter;//To destroy all the player preferances....
        AchievementData achieveData_;
        public string statement;
        public int Reward;
        public int AchievementValue;
        public string tierTag_;
        bool check;
        /// <summary>
        /// True in the pause scene: Start then does nothing and Cash skips its UI updates, so the
        /// text fields and the "Main Menu" object are not needed there.
        /// </summary>
        public bool pausePanel;
        public Text coinsText;//Show Coins Text
        public Text gemText;//show Gem Text
        public Text testText;
        public Button achievementStatus;//the panel which contains the achievement..
        public GameObject skipPopUP;//the panel which tell you to wait or use the gems...
        public GameObject gemPopUP;//tells you that you will get 6 gems after completing the tier...
        public int objectName_;//skip button will know which achievement buttno you are trying to skip....

        public Achievement[] achievements;
        void OnEnable()
        {
            
        }
        /// <summary>
        /// IsTierComplete runs first, so a tier whose three slots were finished in an earlier
        /// session rolls over at startup. GameObject.Find only returns active objects, so the slot
        /// objects must be active by now.
        /// </summary>
        void Start()
        {
            if (!pausePanel)
            {
                IsTierComplete();
                if (Ppref_ReSetter)
                {
                    PlayerPrefs.DeleteAll();
                }
                Cash();
            }
        }
        /// <summary>
        /// Refreshes the coin and gem labels from PlayerPrefs and asks the object named "Main Menu"
        /// to refresh its own coin display; call it after any change to either currency.
        /// </summary>
        public void Cash()
        {
            if (!pausePanel)//No Use Cash In Pause Scene...
            {
                coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
                gemText.text = PlayerPrefs.GetInt("Gems", 0).ToString();
                GameObject.Find("Main Menu").GetComponent<MainMenu>().UpdateCoins();//Updating the MainMenu Coins
            }
        }
        /// <summary>
        /// Wired to each slot's skip button with its slot number; it must run before skipButton,
        /// which reads objectName_ to pick the "Achievement&lt;n&gt;" key and the slot object.
        /// </summary>
        public void SkipObject(int a)
        {
            objectName_ = a;
        }
        public void TestFunction()
        {
            Debug.Log("Function Is Called");
        }
        /// <summary>
        /// Example: at TierNo 0 with all three flags set, TierNo becomes 1, the flags are cleared
        /// and the slots show entries 3, 4 and 5. TierNo never rises past 10, whose entries 30 to
        /// 32 are the last explicit cases in AchievementsData.
        /// </summary>
        void TierComplete()//Called when Tier complete
        {

            if (PlayerPrefs.GetInt("TierNo", 0) < 10)//Only when tier is less than 10..
            {
                PlayerPrefs.SetInt("TierNo", PlayerPrefs.GetInt("TierNo", 0) + 1);//Increamenting the tier value...
                // The loop clears only slots whose flag is 1; when reached through IsTierComplete,
                // all three are.
                for (int i = 0; i < 3; i++)
                {
                    if (PlayerPrefs.GetInt("Achievement" + i.ToString(), 0) == 1)//Check Which button is achieved and reseting the value...
                    {
                        PlayerPrefs.SetInt("Achievement" + i.ToString(), 0);//reset the value
                        // The collect and skip buttons set here are set again by InitValues below
                        // from the new tier's progress; the checkmark stays hidden because
                        // InitValues leaves it alone when the flag is 0.
                        GameObject.Find(i.ToString()).gameObject.GetComponent<AchievementData>().collectBtn.gameObject.SetActive(true);//Make its collect button active
                        GameObject.Find(i.ToString()).gameObject.GetComponent<AchievementData>().completeImage.gameObject.SetActive(false);//Make its checkmark inactive
                        GameObject.Find(i.ToString()).gameObject.GetComponent<AchievementData>().skipBtn.gameObject.SetActive(true);//skip button will be active...
                        // InitValues picks the slot's entry from the already-raised TierNo, which
                        // is why the increment comes first.
                        GameObject.Find(i.ToString()).gameObject.GetComponent<AchievementData>().InitValues();//Re-initializing the values.
                    }

                }
            }
            else
            {
                return;//At the last tier the slots stay done, so no bonus is given again on every load...
            }
            // skipButton sets "Skip" to 1 before calling IsTierComplete, so a tier completed by a
            // skip gets no gems; a missing key reads as 0.
            if (PlayerPrefs.GetInt("Skip") == 0)//When You Simple Complete The Tier...
            {
                gemPopUP.gameObject.SetActive(true);//Popup to tell you to got the 6 gems if you finish the tier...
                // Gems are added with no upper limit, and Cash refreshes the labels.
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 6);
                Cash();
            }
            if (PlayerPrefs.GetInt("Skip") == 1)
            {
                // Cleared so the next tier starts without the skip marker.
                PlayerPrefs.SetInt("Skip", 0);
            }
        }
        /// <summary>
        /// Closes the gem popup. Like the other handlers here, the click sound needs "click4" in a
        /// Resources folder and a camera tagged MainCamera for Camera.main.
        /// </summary>
        public void GempPopUPBtn_()
        {
            AudioClip click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            gemPopUP.SetActive(false);
        }
        /// <summary>
        /// Besides counting, it puts each collected slot into its done state: checkmark on, collect
        /// and skip buttons hidden. Example: flags 1, 1, 0 give completed = 2 and no tier change;
        /// flags 1, 1, 1 call TierComplete.
        /// </summary>
        public void IsTierComplete()//Function to check is TierComplete.
        {
            int completed = 0;
            for (int i = 0; i < 3; i++)//each button is checked 1
            {
                if (PlayerPrefs.GetInt("Achievement" + i.ToString(), 0) == 1)
                {
                    GameObject.Find(i.ToString()).gameObject.GetComponent<AchievementData>().collectBtn.gameObject.SetActive(false);//Disable Collect Button
                    GameObject.Find(i.ToString()).gameObject.GetComponent<AchievementData>().completeImage.gameObject.SetActive(true);
                    GameObject.Find(i.ToString()).gameObject.GetComponent<AchievementData>().skipBtn.gameObject.SetActive(false);//Disable Skip Button
                    completed++;
                }
            }
            // completed can reach at most 3, so this fires only when every slot is done.
            if (completed >= 3)
            {
                TierComplete();
            }
        }
        /// <summary>
        /// Opens the skip confirmation when On is true and closes it when false.
        /// </summary>
        public void SkipPopUP(bool On)//For skip Button (Handling pop up)
        {
            AudioClip click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            // The confirm button's state is refreshed only when the popup opens.
            skipPopUP.gameObject.SetActive(On);

            // Child index 3 of the popup must be the confirm button; it is tappable only while at
            // least 3 gems remain.
            if (On)//Disabling the complete tick if insufficient balance...
            {
                skipPopUP.transform.GetChild(3).gameObject.GetComponent<Button>().interactable = PlayerPrefs.GetInt("Gems", 0) >= 3;
            }

        }
        /// <summary>
        /// With fewer than 3 gems nothing happens and the popup stays open. Example: 5 gems become
        /// 2, the chosen slot is marked done and shown with its checkmark, then the tier check
        /// runs.
        /// </summary>
        public void skipButton()//Skip Button...
        {
            AudioClip click = Resources.Load("click4") as AudioClip;
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            Debug.Log("Skip");
            // Same 3-gem threshold that SkipPopUP uses for the confirm button.
            if (PlayerPrefs.GetInt("Gems", 0) >= 3)
            {
                // Marking the slot done is what lets IsTierComplete count it; the entry's coin
                // reward is not paid on this path.
                PlayerPrefs.SetInt("Achievement" + objectName_.ToString(), 1);//Achievement complete
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems", 0) - 3);//Sub 3 from Gems...
                // Must be set before IsTierComplete below, so that if this skip finishes the tier,
                // TierComplete withholds the 6-gem bonus.
                PlayerPrefs.SetInt("Skip", 1);
                Cash();
                // GameObject.Find needs the active slot object whose name equals objectName_.
                GameObject.Find(objectName_.ToString()).gameObject.GetComponent<AchievementData>().collectBtn.gameObject.SetActive(false);
                GameObject.Find(objectName_.ToString()).gameObject.GetComponent<AchievementData>().completeImage.gameObject.SetActive(true);
                GameObject.Find(objectName_.ToString()).gameObject.GetComponent<AchievementData>().skipBtn.gameObject.SetActive(false);
                IsTierComplete();
                PlayerPrefs.SetInt("Skip", 0);//A skip that did not finish the tier keeps no hold on its bonus...
                skipPopUP.SetActive(false);
            }
        }
        /// <summary>
        /// Checks the three slots of the current tier and calls Status(true) for each one whose
        /// goal is met but whose reward is not collected. Each call doubles the button's scale
        /// again, so two such slots make it 4 times larger.
        /// </summary>
        public void AchievementStatus()//Achement will highlight every time some task is complete...
        {
            for (int i = 0; i < 3; i++)
            {
                // The "Achievement<i>" flag test keeps slots already collected from highlighting.
                Achievement achievement = AchievementsData((3 * PlayerPrefs.GetInt("TierNo", 0)) + i);//Returns the current Achievement task...
                if (PlayerPrefs.GetFloat(achievement.playerPref_, 0) >= achievement.achievementValue && PlayerPrefs.GetInt("Achievement" + i.ToString()) != 1)//Check if achievement Is completed or not...
                {
                    Status(true);//Hightlight the achievement..
                }


            }
        }
        /// <summary>
        /// Only true has an effect; false leaves the button unchanged.
        /// </summary>
        void Status(bool status)//Highlight the achievement
        {
            if (status)
            {
                achievementStatus.gameObject.transform.localScale = achievementStatus.gameObject.transform.localScale * 2;
                Debug.Log("Function called");
            }
        }
        /// <summary>
        /// The index is 3 × TierNo + slot. Case order in a C# switch has no effect, so case 8
        /// listed early and default listed in the middle behave as usual. Every branch fills all
        /// four fields, which lets temp be returned. Indices outside 0 to 32 fall to default, a
        /// 1000-point drift goal.
        /// </summary>
        public Achievement AchievementsData(int index)
        {
            Achievement temp;

            switch (index)
            {
                case 0:
                    temp.statement_ = "Share Game To Get 2000 Coins ";//Task Statement
                    temp.reward_ = 2000;//Rewards
                    temp.achievementValue = 1;//Check of the player task is complete or not...
                    temp.playerPref_ = "Share";
                    break;
                case 1:
                    temp.statement_ = "Like Our Facebook To Get 3000 coins";
                    temp.reward_ = 3000;
                    temp.achievementValue = 1;
                    temp.playerPref_ = "LikeFacebook";
                    break;
                case 2:
                    temp.statement_ = "Play Stunt Mode ";
                    temp.reward_ = 2000;
                    temp.achievementValue = 1;
                    temp.playerPref_ = "StuntMode";
                    break;
                case 3:
                    temp.statement_ = "Rate The Game To Get 3000 Coins ";
                    temp.reward_ = 3000;
                    temp.achievementValue = 1;
                    temp.playerPref_ = "RateGame";
                    break;
                case 4:
                    temp.statement_ = "Complete Level 1 ";
                    temp.reward_ = 2000;
                    temp.achievementValue = 1;
                    temp.playerPref_ = "Levels";
                    break;
                case 5:
                    temp.statement_ = "Repair Your Car 5 Times";
                    temp.reward_ = 2000;
                    temp.achievementValue = 5;
                    temp.playerPref_ = "CarRepaired";
                    break;
                case 8:
                    temp.statement_ = "Purchase Any 1 Vehicle ";
                    temp.reward_ = 2000;
                    temp.achievementValue = 1;
                    temp.playerPref_ = "VehiclePurchase";
                    break;
                case 6:
                    temp.statement_ = "Score 150 By Drifting In Single Run";
                    temp.reward_ = 2000;
                    temp.achievementValue = 150;
                    temp.playerPref_ = "SingleDrift";
                    break;
                case 7:
                    temp.statement_ = "Cover 250m By Drifting In Single Run";
                    temp.reward_ = 2000;
                    temp.achievementValue = 250;
                    temp.playerPref_ = "SingleDriftDistance";
                    break;
                case 9:
                    temp.statement_ = "Restart Level 5 Times";
                    temp.reward_ = 2000;
                    temp.achievementValue = 5;
                    temp.playerPref_ = "LevelRestarted";
                    break;
                case 10:
                    temp.statement_ = "Score 1000 By Drifting";
                    temp.reward_ = 2000;
                    temp.achievementValue = 1000;
                    temp.playerPref_ = "TotalDrift";
                    break;
                case 11:
                    temp.statement_ = "Repair Your Car 15 Times";
                    temp.reward_ = 2000;
                    temp.achievementValue = 15;
                    temp.playerPref_ = "CarRepaired";
                    break;
                case 12:
                    temp.statement_ = "Cover Distance 1000m By Drifting";
                    temp.reward_ = 2000;
                    temp.achievementValue = 1000;
                    temp.playerPref_ = "DriftDistance";
                    break;
                case 13:
                    temp.statement_ = "Cover 1000m During AirTime";
                    temp.reward_ = 2000;
                    temp.achievementValue = 1000;
                    temp.playerPref_ = "JumpDistance";
                    break;
                default:
                    temp.statement_ = "Score 1000 By Driftting";
                    temp.reward_ = 2000;
                    temp.achievementValue = 1000;
                    temp.playerPref_ = "TotalDrift";
                    break;
                case 14:
                    temp.statement_ = "Score 2000 By Drifting";
                    temp.reward_ = 3000;
                    temp.achievementValue = 2000;
                    temp.playerPref_ = "TotalDrift";
                    break;
                case 15:
                    temp.statement_ = "Score 200 By Drifting In Single Run ";
                    temp.reward_ = 3000;
                    temp.achievementValue = 200;
                    temp.playerPref_ = "SingleDrift";
                    break;
                case 16:
                    temp.statement_ = "Cover 1500m By Drifting";
                    temp.reward_ = 3000;
                    temp.achievementValue = 1500;
                    temp.playerPref_ = "DriftDistance";
                    break;
                case 17:
                    temp.statement_ = "Cover 300m By Drifting In Single Run";
                    temp.reward_ = 3000;
                    temp.achievementValue = 300;
                    temp.playerPref_ = "SingleDriftDistance";
                    break;
                case 18:
                    temp.statement_ = "Cover 1500m During AirTime";
                    temp.reward_ = 3000;
                    temp.achievementValue = 1500;
                    temp.playerPref_ = "JumpDistance";
                    break;
                case 19:
                    temp.statement_ = "Cover 150m In Single AirTime ";
                    temp.reward_ = 4000;
                    temp.achievementValue = 150;
                    temp.playerPref_ = "SingleJumpDistance";
                    break;
                case 20:
                    temp.statement_ = "Repair Your Car 30 Times";
                    temp.reward_ = 2000;
                    temp.achievementValue = 30;
                    temp.playerPref_ = "CarRepaired";
                    break;
                case 21:
                    temp.statement_ = "Cover 350m By Drifting In Single Run";
                    temp.reward_ = 4000;
                    temp.achievementValue = 350;
                    temp.playerPref_ = "SingleDriftDistance";
                    break;
                case 22:
                    temp.statement_ = "Cover 2000m During AirTime";
                    temp.reward_ = 4000;
                    temp.achievementValue = 2000;
                    temp.playerPref_ = "JumpDistance";
                    break;
                case 23:
                    temp.statement_ = "Cover 100m In Single AirTime ";
                    temp.reward_ = 3000;
                    temp.achievementValue = 100;
                    temp.playerPref_ = "SingleJumpDistance";
                    break;
                case 24:
                    temp.statement_ = "Score 3000 By Drifting";
                    temp.reward_ = 4000;
                    temp.achievementValue = 3000;
                    temp.playerPref_ = "TotalDrift";
                    break;
                case 25:
                    temp.statement_ = "Score 250 By Drifting In single Run ";
                    temp.reward_ = 4000;
                    temp.achievementValue = 250;
                    temp.playerPref_ = "SingleDrift";
                    break;
                case 26:
                    temp.statement_ = "Cover 2000m By Drifting";
                    temp.reward_ = 4000;
                    temp.achievementValue = 2000;
                    temp.playerPref_ = "DriftDistance";
                    break;
                case 27:
                    temp.statement_ = "Repair Your Car 50 Times";
                    temp.reward_ = 3000;
                    temp.achievementValue = 50;
                    temp.playerPref_ = "CarRepaired";
                    break;
                case 28:
                    temp.statement_ = "Restart Level 25 Times";
                    temp.reward_ = 3000;
                    temp.achievementValue = 25;
                    temp.playerPref_ = "LevelRestarted";
                    break;
                case 29:
                    temp.statement_ = "Play Stunt Mode 50 Times";
                    temp.reward_ = 3000;
                    temp.achievementValue = 50;
                    temp.playerPref_ = "StuntMode";
                    break;
                case 30:
                    temp.statement_ = "Repair Your Car 70 Times";
                    temp.reward_ = 4000;
                    temp.achievementValue = 70;
                    temp.playerPref_ = "CarRepaired";
                    break;
                case 31:
                    temp.statement_ = "Restart Level 100 Times";
                    temp.reward_ = 4000;
                    temp.achievementValue = 100;
                    temp.playerPref_ = "LevelRestarted";
                    break;
                case 32:
                    temp.statement_ = "Play Stunt Mode 100 Times";
                    temp.reward_ = 4000;
                    temp.achievementValue = 100;
                    temp.playerPref_ = "StuntMode";
                    break;
            }
            return temp;
        }
        /// <summary>
        /// Plain forwarder to AchievementsData, used by AchievementData.
        /// </summary>
        public Achievement Achieve_Data(int index)
        {
            return AchievementsData(index);
        }
    }
}
