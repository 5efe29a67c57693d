/*
 * Runs one achievement slot of the menu or pause panel. The GameObject's name is the slot number
 * and, with PlayerPrefs "TierNo", selects catalogue entry 3 × tier + slot from the parent's
 * AchievementManager. On enable it shows the task and reward, then chooses between collect button,
 * skip button and checkmark from the stored progress and the per-slot "Achievement<slot>" flag.
 * Collecting sets that flag, pays the reward into "Coins" and lets the manager test whether all
 * three slots are done.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RVP
{
    public class AchievementData : MonoBehaviour
    {
        public Text Title;//Task statement
        public Text Reward;//Reward money

        public Button skipBtn;
        public Button collectBtn;
        public Image completeImage;//Check Mark will be shown (Incomplete)
        public int skipAmount;
        public bool achievementComplete;
        public bool pausePanel;
        public Image collectImg;
        private AchievementManager AchievementManager_;
        private AchievementManager.Achievement achievementData;
        private static int testVar;
        void OnEnable()
        {
            // The parent must hold the AchievementManager; Cash runs before the pause check, and
            // when the manager's own pausePanel is set it returns without touching the UI.
            AchievementManager_ = transform.parent.GetComponent<AchievementManager>();
            AchievementManager_.Cash();
            if (pausePanel)
            {
                InitPausePanelAchievement();
                return;
            }
            // Reset on each enable, so the inspector value is overwritten; 3 matches the gems that
            // skipButton in AchievementManager charges.
            skipAmount = 3;
            InitValues();
            achievementComplete = false;
        }
        void Update()
        {
            // Lets other code request a collect by setting the public flag; clearing it afterwards
            // makes the collect fire only once.
            if (achievementComplete)
            {
                collectbtn_();
                achievementComplete = false;
            }
        }
        public void InitValues()
        {
            collectBtn.gameObject.SetActive(false);
            // Example: TierNo 2 and slot "1" give index 7, "Cover 250m By Drifting In Single Run".
            // A name that is not an integer throws from int.Parse.
            achievementData = AchievementManager_.Achieve_Data((3 * PlayerPrefs.GetInt("TierNo", 0)) + int.Parse(gameObject.name));//Initializing the current Achievement Task....
            Title.text = achievementData.statement_;//Task Statement
            Reward.text = achievementData.reward_.ToString() + " $";//rewards for completing the task...

            if (PlayerPrefs.GetInt("Achievement" + gameObject.name, 0) == 1)
            {
                collectBtn.gameObject.SetActive(false);
                completeImage.gameObject.SetActive(true);
                skipBtn.gameObject.SetActive(false);
            }
            else
            {
                if (PlayerPrefs.GetFloat(achievementData.playerPref_, 0) >= achievementData.achievementValue)
                {
                    collectBtn.gameObject.SetActive(true);
                    skipBtn.gameObject.SetActive(false);
                }
                else
                {
                    collectBtn.gameObject.SetActive(false);
                    skipBtn.gameObject.SetActive(true);

                }
                if (PlayerPrefs.GetInt("Gems", 0) < skipAmount && PlayerPrefs.GetFloat(achievementData.playerPref_, 0) >= achievementData.achievementValue)
                {
                    skipBtn.interactable = false;
                }
                else
                {
                    skipBtn.interactable = true;
                }
            }

        }
        public void collectbtn_()//collectbtn for Achievement Panel
        {
            // Written before IsTierComplete runs below, so this slot counts toward the three.
            PlayerPrefs.SetInt("Achievement" + gameObject.name, 1);//Achivement Complete For That Button to Remain.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + achievementData.reward_);//The rewards for completing that current achievement..
            AchievementManager_.Cash();//Updating the Cache
            collectBtn.gameObject.SetActive(false);
            completeImage.gameObject.SetActive(true);
            GameObject.Find("Main Menu").gameObject.GetComponent<MainMenu>().UpdateCoins();//Updating the MainMenu Coins
            GameObject.Find("Achievement Manager").GetComponent<AchievementManager>().IsTierComplete();//To check TierNo
        }
        void InitPausePanelAchievement()//Function for pause Achievement Val
        {
            achievementData = AchievementManager_.Achieve_Data((3 * PlayerPrefs.GetInt("TierNo", 0)) + int.Parse(gameObject.name));
            Title.text = achievementData.statement_;
            // Only progress is tested here, not the collected flag, so a reached but uncollected
            // goal already shows the checkmark.
            if (PlayerPrefs.GetFloat(achievementData.playerPref_, 0) >= achievementData.achievementValue)
            {
                completeImage.gameObject.SetActive(true);
            }
            else
            {
                completeImage.gameObject.SetActive(false);
            }

        }
    }
}
