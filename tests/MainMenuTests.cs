/*
 * Drives the main menu scene through the Play helpers and checks its saved settings, panels,
 * control mode, achievements and skip flow against PlayerPrefs and the visible UI. Each test
 * starts from Menu. Menu resets the host, runs the optional preference callback before scene 1
 * loads, then plays one frame, so values written in the callback are what the menu reads when it
 * starts. Interaction goes through player.Do commands such as click, key and wait, and Output
 * collects what those commands print to the console. The tests share engine state through static
 * Unity APIs, so the assembly runs them one at a time.
 */
using RVP;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class MainMenuTests
    {
        [Fact]
        public void StartSetsQualityOnFirstLaunchOnlyAndShowsSavedState()
        {
            // A first launch with nothing saved must write Quality as 0 (the -1 fallback would
            // show it was never written) and store IsFirstRun as 1.
            Menu();
            Assert.Equal(0, PlayerPrefs.GetInt("Quality", -1));
            Assert.Equal(1, PlayerPrefs.GetInt("IsFirstRun"));

            // The second launch seeds a quality of 2 before the scene loads. The menu must keep
            // that 2 rather than reset it, and must reflect the saved sound off, Tilt mode, 1500
            // coins and 7 gems.
            Menu(() =>
            {
                PlayerPrefs.SetInt("Quality", 2);
                PlayerPrefs.SetInt("Sound", 0);
                PlayerPrefs.SetString("GameMode", "Tilt");
                PlayerPrefs.SetInt("Coins", 1500);
                PlayerPrefs.SetInt("Gems", 7);
            });
            var menu = Get<MainMenu>("Main Menu");
            Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
            // With these saved values the rate panel is expected to be showing once the first
            // frame has run.
            Assert.True(Active("Rate Panel"));
            Assert.Equal(0, AudioListener.volume);
            // The chosen control is drawn at full alpha and the other is dimmed to 0.6, so saved
            // Tilt gives 1 on tiltCtrl and 0.6 on buttonCtrl.
            Assert.Equal(1, menu.tiltCtrl.GetComponent<Image>().color.a);
            Assert.Equal(0.6f, menu.buttonCtrl.GetComponent<Image>().color.a);
            Assert.Equal("1500", menu.coinsText.text);
            Assert.Equal("7", menu.gemText.text);
        }

        [Fact]
        public void ButtonsOpenAndClosePanels()
        {
            var player = Menu(() => PlayerPrefs.SetInt("Car0", 1));
            // The rate panel is closed first because it is showing at start, and the later Active
            // checks are about other panels.
            player.Do("click GameObject_Off Rate Panel");
            Assert.False(Active("Rate Panel"));
            // Each menu panel hides Menu Buttons while it is open and brings them back when
            // closed; every pair of assertions below checks both sides.
            player.Do("click Setting");
            Assert.True(Active("Setting Panel") && !Active("Menu Buttons"));
            player.Do("click CloseSettPanel");
            Assert.True(!Active("Setting Panel") && Active("Menu Buttons"));
            player.Do("click achievementbtn_");
            Assert.True(Active("Achievements") && !Active("Menu Buttons"));
            player.Do("click achieveBackbtn_");
            Assert.True(!Active("Achievements") && Active("Menu Buttons"));
            player.Do("click QuitPanel");
            Assert.True(Active("Quit Panel"));
            player.Do("click QuitpanelOFF");
            Assert.False(Active("Quit Panel"));
            // The three link buttons are checked through the OpenURL lines they print, not by
            // opening anything. The Like button also stores LikeFacebook as 1.
            string output = player.Output("click MoreGames", "click Like", "click PrivacyPolicy");
            Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", output);
            Assert.Contains("OpenURL https://www.facebook.com/example-studio/", output);
            Assert.Contains("OpenURL http://studio.example/2018/04/privacy-policy.html", output);
            Assert.Equal(1, PlayerPrefs.GetFloat("LikeFacebook"));
            player.Do("click Play");
            Assert.True(Active("Car Selection") && !Active("Menu Buttons"));
            // selectbtn opens the mode panel, and Back from there returns to car selection rather
            // than to the menu.
            player.Do("click selectbtn");
            player.Do("click Back");
            Assert.True(!Active("Mode Panel") && Active("Car Selection"));
            // Escape closes car selection and brings back Menu Buttons, so the quit panel can then
            // be opened from the menu.
            player.Do("key Escape");

            player.Do("click QuitPanel");
            player.Do("click Applicationquit_");
            // Host.quit records that the application asked to quit.
            Assert.True(Host.quit);
        }

        [Fact]
        public void ControlModeIsSavedAndHighlighted()
        {
            var player = Menu();
            var menu = Get<MainMenu>("Main Menu");
            // With no GameMode saved, Button is the highlighted control.
            Assert.Equal(1, menu.buttonCtrl.GetComponent<Image>().color.a);
            player.Do("click Setting");
            // SetControlsMode saves its argument to GameMode and swaps which control image is
            // drawn at full alpha and which at 0.6.
            player.Do("click SetControlsMode Tilt");
            Assert.Equal("Tilt", PlayerPrefs.GetString("GameMode"));
            Assert.Equal(1, menu.tiltCtrl.GetComponent<Image>().color.a);
            Assert.Equal(0.6f, menu.buttonCtrl.GetComponent<Image>().color.a);
            player.Do("click SetControlsMode Button");
            Assert.Equal("Button", PlayerPrefs.GetString("GameMode"));
            Assert.Equal(0.6f, menu.tiltCtrl.GetComponent<Image>().color.a);
        }

        [Fact]
        public void EscapeTogglesQuitPanelAndClosesTheOpenPanel()
        {
            var player = Menu(() => PlayerPrefs.SetInt("Car0", 1));
            // From the bare menu, Escape toggles the quit panel open and then closed.
            player.Do("key Escape");
            Assert.True(Active("Quit Panel"));
            player.Do("key Escape");
            Assert.False(Active("Quit Panel"));

            player.Do("click Setting");
            // With a panel open, Escape closes only that panel and returns to Menu Buttons. It
            // must not also open the quit panel.
            player.Do("key Escape");
            Assert.True(!Active("Setting Panel") && Active("Menu Buttons") && !Active("Quit Panel"));

            player.Do("click achievementbtn_");
            player.Do("key Escape");
            Assert.True(!Active("Achievements") && Active("Menu Buttons"));

            player.Do("click Play");
            player.Do("key Escape");
            Assert.True(!Active("Car Selection") && Active("Menu Buttons"));

            // From the mode panel, Escape steps back one screen, to car selection, not all the way
            // to the menu.
            player.Do("click Play");
            player.Do("click selectbtn");
            player.Do("key Escape");
            Assert.True(!Active("Mode Panel") && Active("Car Selection"));
        }

        [Fact]
        public void SettingsChangeSoundQualityAndShadowsAndAreReappliedOnOpen()
        {
            var player = Menu();
            player.Do("click Setting");
            var settings = Get<SettingPanel>("Setting Panel");
            var listener = GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>();

            // Sound True turns sound off: it saves Sound as 0, disables the camera's listener,
            // sets the global volume to 0 and shows the off sprite. Sound False reverses each of
            // these.
            player.Do("click Sound True");
            Assert.True(PlayerPrefs.GetInt("Sound") == 0 && !listener.enabled && AudioListener.volume == 0);
            Assert.Same(settings.offImage_, settings.soundON.GetComponent<Image>().sprite);
            player.Do("click Sound False");
            Assert.True(PlayerPrefs.GetInt("Sound") == 1 && listener.enabled && AudioListener.volume == 1);
            Assert.Same(settings.onImage_, settings.soundON.GetComponent<Image>().sprite);

            // Quality 2 sets the engine quality level and installs the cubemap from Resources as a
            // custom reflection. Dropping back to 0 saves 0, clears the reflection and lights the
            // low button.
            player.Do("click qualiySetting_ 2");
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Same(Resources.Load("HDRStudioCubeMap"), RenderSettings.customReflection);
            Assert.Equal(DefaultReflectionMode.Custom, RenderSettings.defaultReflectionMode);
            Assert.Same(settings.onImage_, settings.highSetting.GetComponent<Image>().sprite);
            player.Do("click qualiySetting_ 0");
            Assert.True(PlayerPrefs.GetInt("Quality") == 0 && RenderSettings.customReflection == null);
            Assert.Same(settings.onImage_, settings.lowSetting.GetComponent<Image>().sprite);

            // Turning shadows off removes the directional light's shadows, saves ShadowToggle as 0
            // and lights the off button.
            player.Do("click ShadowChangeOff");
            Assert.Equal(LightShadows.None, Get<Light>("Directional Light").shadows);
            Assert.Equal(0, PlayerPrefs.GetInt("ShadowToggle"));
            Assert.Same(settings.onImage_, settings.shadowOff.GetComponent<Image>().sprite);

            // Sound is muted again and the panel closed. The test then changes volume and shadows
            // directly, so reopening Setting must reapply the saved values: no shadows and volume
            // 0.
            player.Do("click Sound True");
            player.Do("click CloseSettPanel");
            AudioListener.volume = 1;
            Get<Light>("Directional Light").shadows = LightShadows.Soft;
            player.Do("click Setting");
            Assert.Equal(LightShadows.None, Get<Light>("Directional Light").shadows);
            Assert.Equal(0, AudioListener.volume);
        }

        [Fact]
        public void MetTaskIsCollectedOnceAndSkipNeedsThreeGems()
        {
            // Two gems is one short of the three that a skip costs.
            var player = Menu(() => PlayerPrefs.SetInt("Gems", 2));
            // Sharing meets the tier's first task, so its row offers collect instead of the
            // complete image.
            player.Do("click FaceBook");
            player.Do("click achievementbtn_");
            var row = Get<AchievementData>("0");
            Assert.Equal("Share Game To Get 2000 Coins ", row.Title.text);
            Assert.Equal("2000 $", row.Reward.text);
            Assert.True(row.collectBtn.gameObject.activeSelf && !row.completeImage.gameObject.activeSelf);
            // Collect is clicked twice but pays 2000 only once. Afterwards the row shows the
            // complete image in place of the button.
            player.Do("click collectbtn_");
            player.Do("click collectbtn_");
            Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
            Assert.Equal("2000", Get<MainMenu>("Main Menu").coinsText.text);
            Assert.True(row.completeImage.gameObject.activeSelf && !row.collectBtn.gameObject.activeSelf);

            player.Do("click SkipObject 1");
            Assert.True(Active("Skip PopUp"));
            // With two gems the skip button is off, so clicking it only prints that. Calling
            // skipButton directly must also refuse, leaving gems at 2 and Achievement1 at 0.
            Assert.Contains("button skipButton is off", player.Output("click skipButton"));
            Get<AchievementManager>("Achievement Manager").skipButton();
            Assert.Equal(2, PlayerPrefs.GetInt("Gems"));
            Assert.Equal(0, PlayerPrefs.GetInt("Achievement1"));

            // A video reward on the car selection screen shows there, and makes the skip tappable.
            player.Do("click SkipPopUP False");
            player.Do("click achieveBackbtn_");
            player.Do("click Play");
            // Watching the video ad on car selection adds one gem, 2 to 3, and the gem text must
            // be visible on that screen.
            player.Do("click GameObject_On Watch Video Gem");
            player.Do("click VideoAds_OnClick");
            Text gems = Get<MainMenu>("Main Menu").gemText;
            Assert.True(gems.gameObject.activeInHierarchy && gems.text == "3");
            player.Do("click backbtn");
            player.Do("click achievementbtn_");
            player.Do("click SkipObject 1");
            player.Do("click skipButton");
            // Three gems now pay for skipping row 1: gems drop to 0, Achievement1 is stored as 1
            // and the menu text follows.
            Assert.True(PlayerPrefs.GetInt("Gems") == 0 && PlayerPrefs.GetInt("Achievement1") == 1 && gems.text == "0");
        }

        [Fact]
        public void ThreeDoneRowsFinishTheTierWithSixGemsUnlessSkipped()
        {
            // Share, LikeFacebook and StuntMode are seeded as met, so all three rows of the first
            // tier can be collected.
            var player = Menu(() =>
            {
                PlayerPrefs.SetFloat("Share", 1);
                PlayerPrefs.SetFloat("LikeFacebook", 1);
                PlayerPrefs.SetFloat("StuntMode", 1);
            });
            player.Do("click achievementbtn_");
            // Collecting all three rows finishes the tier. TierNo goes to 1, six gems are paid and
            // shown, the gem popup opens, and row 0 now shows the next tier's first task.
            for (int i = 0; i < 3; i++)
                player.Do("click collectbtn_");
            Assert.Equal(1, PlayerPrefs.GetInt("TierNo"));
            Assert.Equal(6, PlayerPrefs.GetInt("Gems"));
            Assert.Equal("6", Get<MainMenu>("Main Menu").gemText.text);
            Assert.True(Active("Gem PopUp"));
            Assert.Equal("Rate The Game To Get 3000 Coins ", Get<AchievementData>("0").Title.text);
            player.Do("click GempPopUPBtn_");
            Assert.False(Active("Gem PopUp"));

            // Rows 0 and 1 are already stored as done. Skipping row 2 with three gems finishes the
            // tier, but without the six-gem payout or the popup, and Skip is left at 0.
            player = Menu(() =>
            {
                PlayerPrefs.SetInt("Gems", 3);
                PlayerPrefs.SetInt("Achievement0", 1);
                PlayerPrefs.SetInt("Achievement1", 1);
            });
            player.Do("click achievementbtn_");
            player.Do("click SkipObject 2");
            player.Do("click skipButton");
            Assert.True(PlayerPrefs.GetInt("TierNo") == 1 && PlayerPrefs.GetInt("Gems") == 0 && PlayerPrefs.GetInt("Skip") == 0);
            Assert.False(Active("Gem PopUp"));

            // The last tier, once done, stays done without paying again.
            player = Menu(() =>
            {
                // At TierNo 10 with all three rows done, opening achievements must neither advance
                // the tier nor pay gems.
                PlayerPrefs.SetInt("TierNo", 10);
                for (int i = 0; i < 3; i++)
                    PlayerPrefs.SetInt("Achievement" + i, 1);
            });
            player.Do("click achievementbtn_");
            Assert.True(PlayerPrefs.GetInt("TierNo") == 10 && PlayerPrefs.GetInt("Gems") == 0);
        }

        [Fact]
        public void StatusHighlightsMetTasksAndResetterWipesProgress()
        {
            var player = Menu(() =>
            {
                PlayerPrefs.SetFloat("Share", 1);
                PlayerPrefs.SetFloat("LikeFacebook", 1);
            });
            player.Do("click achievementbtn_");
            player.Do("click achieveBackbtn_");
            // With two tasks met but not yet collected, the achievement status icon is scaled to 4
            // on x after returning from achievements.
            Assert.Equal(4, Get<MainMenu>("Main Menu").achievementStatus.transform.localScale.x);

            // A fresh menu with 900 coins saved. Once Ppref_ReSetter is set on its achievement
            // manager, opening achievements deletes the saved progress, Coins included.
            Menu(() => PlayerPrefs.SetInt("Coins", 900));
            var manager = GameObject.Find("Main Menu").GetComponent<MainMenu>().achiementManager_;
            manager.Ppref_ReSetter = true;
            player.Do("click achievementbtn_");
            Assert.False(PlayerPrefs.HasKey("Coins"));
        }

        [Fact]
        public void FacebookSharesTheStoreLinkAndOpensPages()
        {
            var player = Menu();
            // FaceBook shares the store link and stores Share as 1, share_Image shares an image
            // link, and FacebookLike opens a page. Each of these shows up as a printed OpenURL
            // line.
            string output = player.Output("click FaceBook", "click share_Image", "click FacebookLike");
            Assert.Equal(1, PlayerPrefs.GetFloat("Share"));
            Assert.Contains("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.extremecarstunts&caption=Good3&description=Good2", output);
            Assert.Contains("OpenURL https://www.facebook.com/sharer/sharer.php?u=http://classroomclipart.com/images/gallery/Clipart/Animals/Cat_Clipart/cat-kitten-910.jpg&caption=Good3", output);
            Assert.Contains("OpenURL https://www.facebook.com/ExampleStudio/", output);
        }

        [Fact]
        public void SkipByVideoCollectsTheChosenRowWhileAnAdIsLoaded()
        {
            var player = Menu();
            player.Do("click achievementbtn_");
            // While an ad is loaded, the video button on the skip popup is interactable and fully
            // opaque.
            player.Do("click SkipObject 2");
            var button = Get<Button>("ShowVideoAds");
            Assert.True(button.interactable);
            Assert.Equal(1, button.GetComponent<CanvasGroup>().alpha);
            // Showing the video collects the chosen row at once: Achievement2 is stored, 2000
            // coins are paid and the menu text updates.
            Assert.Contains("Ad shown: video", player.Output("click ShowVideoAds"));
            Assert.True(PlayerPrefs.GetInt("Achievement2") == 1 && PlayerPrefs.GetInt("Coins") == 2000);
            Assert.Equal("2000", Get<MainMenu>("Main Menu").coinsText.text);
            // One second later the button is disabled and drawn at half alpha.
            player.Do("wait 1");
            Assert.False(button.interactable);
            Assert.Equal(0.5f, button.GetComponent<CanvasGroup>().alpha);

            // The Ads object is removed before the menu's first frame runs, so the skip popup's
            // video button must start disabled.
            Start(1);
            Object.DestroyImmediate(GameObject.Find("Ads"));
            player.Do("");
            player.Do("click achievementbtn_");
            player.Do("click SkipObject 2");
            Assert.False(Get<Button>("ShowVideoAds").interactable);
        }
    }
}
