/*
 * Plays the ring levels through the Play helpers and checks ring order, completion and rewards,
 * the time-attack, speed-trap and destruction variants, the HUD for each mode, skips, respawn,
 * controls, pause and ads. Rings reads the scene's LevelManager, whose collectedRings and
 * ringsobject the assertions inspect. AssertNear compares vectors within 0.01 and prints both
 * values on failure. The starting ring already counts on load, and the rings driven to afterwards
 * are at (0,0,50), (40,0,60) and (40,0,120) in that order.
 */
using RVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class RingLevelTests
    {
        static LevelManager Rings => Object.FindObjectOfType<LevelManager>();

        static void AssertNear(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

        [Fact]
        public void RingsCountInOrderAndTheLastCompletesTheLevel()
        {
            var player = Level(5);
            // Both the first ring and the car face +z, and that first ring already counts as
            // collected.
            AssertNear(new Vector3(0, 0, 1), Rings.ringsobject[0].transform.forward);
            AssertNear(new Vector3(0, 0, 1), Car.transform.forward);
            Assert.Equal(1, Rings.collectedRings);
            // The next ring to take is tagged PickUp and drawn with the Green material.
            Assert.Equal("PickUp", Rings.ringsobject[1].tag);
            Assert.Equal("Green", Rings.ringsobject[1].GetComponent<MeshRenderer>().sharedMaterial.name);

            // Reaching the second ring before the first does not count.
            player.Do("drive 40 0 60");
            Assert.Equal(1, Rings.collectedRings);
            player.Do("drive 0 0 50");
            player.Do("drive 40 0 60");
            // The camera stays within 15 units of the car while it drives.
            Assert.True(Vector3.Distance(Camera.main.transform.position, Car.transform.position) < 15);
            // The last ring stores LevelComplete as 2 and removes the arrow, but the coins and the
            // popup come later. After 5.1 s the popup replaces the HUD, 2000 coins are paid and
            // Levels is stored as 1.
            player.Do("drive 40 0 120");
            Assert.Equal(2, PlayerPrefs.GetInt("LevelComplete"));
            Assert.Null(GameObject.FindWithTag("Arrow"));
            Assert.False(PlayerPrefs.HasKey("Coins") || Active("LevelComplete PopUp"));
            player.Do("wait 5.1");
            Assert.True(Active("LevelComplete PopUp") && !Active("HUD"));
            Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
            Assert.Equal(1, PlayerPrefs.GetFloat("Levels"));
        }

        [Fact]
        public void MirroredLevelRunsBackwardsAndNeverLowersProgress()
        {
            // Scene 9 starts at the far ring and takes the same points backwards. LevelComplete is
            // already 9, so finishing keeps it at 9 and writes no Levels key.
            var player = Level(9, () => PlayerPrefs.SetInt("LevelComplete", 9));
            AssertNear(new Vector3(40, 0, 120), Car.transform.position);
            player.Do("drive 40 0 60");
            player.Do("drive 0 0 50");
            player.Do("drive 0 0 0");
            player.Do("wait 5.1");
            Assert.True(Active("LevelComplete PopUp"));
            Assert.Equal(9, PlayerPrefs.GetInt("LevelComplete"));
            Assert.False(PlayerPrefs.HasKey("Levels"));
        }

        [Fact]
        public void TimeAttackTurnsRedAndTicksThenFailsAtZero()
        {
            var player = Level(6);
            Text timer = Get<Text>("Timer");
            // After 19 s the timer reads 11 in its normal colour, so it counts down from 30. By 21
            // s it reads 09 in red with the ticking audio playing.
            player.Do("wait 19");
            Assert.Equal("11", timer.text);
            Assert.NotEqual(Color.red, timer.color);
            player.Do("wait 2");
            Assert.Equal("09", timer.text);
            Assert.Equal(Color.red, timer.color);
            Assert.True(Get<AudioSource>("Level Manager").isPlaying);
            // At zero the lose popup replaces the timer, the arrow is removed and the ticking
            // stops.
            player.Do("wait 9.1");
            Assert.True(Active("Lose PopUp") && !Active("Level Timer"));
            Assert.Null(GameObject.FindWithTag("Arrow"));
            Assert.False(Get<AudioSource>("Level Manager").isPlaying);
        }

        [Theory]
        [InlineData(30, "LevelComplete PopUp", "134")]
        [InlineData(20, "Lose PopUp", "89")]
        public void SpeedTrapScoresSpeedFromTheSecondRing(int speed, string popup, string score)
        {
            var player = Level(7);
            // Each ring is reached at the given speed. At 30 the score is 134, which beats the
            // target of 100 and wins; at 20 the score is 89, which falls short and loses.
            foreach (string ring in new[] { "0 0 50", "40 0 60", "40 0 120" })
                player.Do("drive " + ring + " " + speed);
            player.Do("wait 5.1");
            Assert.Equal(score, Get<Text>("Count").text);
            Assert.Equal("/ 100", Get<Text>("Target").text);
            Assert.True(Active(popup));
        }

        [Fact]
        public void DestructionCountsAnyRingUpToTheAmountAndTimeOutFails()
        {
            var player = Level(8);
            // Any ring counts here, not only the next one in order, and two rings meet the target
            // of 02.
            player.Do("drive 40 0 120");
            Assert.Equal("01", Get<Text>("Count").text);
            Assert.Equal("02", Get<Text>("Target").text);
            player.Do("drive 40 0 60");
            player.Do("wait 5.1");
            Assert.True(Active("LevelComplete PopUp"));

            player = Level(8);
            // With no rings taken, 30.1 s fails the destruction level. The speed trap fails at 30
            // s after one ring, and at 30.1 s with none.
            player.Do("wait 30.1");
            Assert.True(Active("Lose PopUp"));
            player = Level(7);
            player.Do("drive 0 0 50");
            player.Do("wait 30");
            Assert.True(Active("Lose PopUp"));
            player = Level(7);
            player.Do("wait 30.1");
            Assert.True(Active("Lose PopUp"));
        }

        [Fact]
        public void HudFollowsModeAndFirstRun()
        {
            // Career shows SkipBtn and the checkpoint respawn but not Resetpos or Cash. Free mode
            // swaps these and shows the saved gem count. With IsFirstRun saved as 0, all of them
            // and Pause are hidden.
            Level(5);
            Assert.True(Active("SkipBtn") && Active("RespawnTocheckpoint") && !Active("Resetpos") && !Active("Cash"));
            Level(5, () =>
            {
                PlayerPrefs.SetString("Mode", "Free");
                PlayerPrefs.SetInt("IsStuntMode", 1);
                PlayerPrefs.SetInt("Gems", 4);
            });
            Assert.True(!Active("SkipBtn") && !Active("RespawnTocheckpoint") && Active("Resetpos"));
            Assert.Equal("4", Get<Text>("Gem Text").text);
            Level(5, () => PlayerPrefs.SetInt("IsFirstRun", 0));
            Assert.False(Active("SkipBtn") || Active("RespawnTocheckpoint") || Active("Resetpos") || Active("Pause"));
        }

        [Fact]
        public void SkipsMoveTheCarOnAndTheSkipButtonGoesAtTheLastRing()
        {
            var player = Level(5, () => PlayerPrefs.SetInt("Gems", 1));
            // SkipBtn moves the car after a delay: it is still at the origin at 1.9 s and at the
            // first ring by 2.1 s, which counts it.
            player.Do("click SkipBtn");
            player.Do("wait 1.9");
            AssertNear(Vector3.zero, Car.transform.position);
            player.Do("wait 0.2");
            AssertNear(new Vector3(0, 0, 50), Car.transform.position);
            Assert.Equal(2, Rings.collectedRings);
            // The gem skip spends the single gem, moves the car to the next ring and counts it.
            // With no gems left the gem button is no longer interactable.
            player.Do("click SkipPopUp");
            Assert.True(Get<Button>("skipCheckPoint_Gem").interactable);
            player.Do("click skipCheckPoint_Gem");
            AssertNear(new Vector3(40, 0, 60), Car.transform.position);
            Assert.True(PlayerPrefs.GetInt("Gems") == 0 && Rings.collectedRings == 3);
            player.Do("click SkipPopUp");
            Assert.False(Get<Button>("skipCheckPoint_Gem").interactable);
            // Skipping past the last ring removes SkipBtn.
            player.Do("click SkipBtn");
            player.Do("wait 2");
            Assert.False(Active("SkipBtn"));

            // A gem skip taken from the second ring lands the car on the last ring, spends the gem
            // and removes SkipBtn.
            player = Level(5, () => PlayerPrefs.SetInt("Gems", 1));
            player.Do("drive 0 0 50");
            player.Do("drive 40 0 60");
            Get<CanvasManager_>("Canvas").skipCheckPoint_Gem();
            AssertNear(new Vector3(40, 0, 120), Car.transform.position);
            Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
            Assert.False(Active("SkipBtn"));

            Level(5, () => PlayerPrefs.SetInt("Gems", 1));
            // With collectedRings forced to 0, the gem skip still charges the gem and leaves the
            // car facing +z.
            Rings.collectedRings = 0;
            Get<CanvasManager_>("Canvas").skipCheckPoint_Gem();
            AssertNear(new Vector3(0, 0, 1), Car.transform.forward);
            Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
        }

        [Fact]
        public void RespawnPutsTheCarAboveTheLastRingAtRest()
        {
            var player = Level(5);
            player.Do("drive 0 0 50");
            // A sideways velocity is set so the test can check that respawn clears it. The car is
            // placed 2 above the last ring reached, facing the next one: (40,60)−(0,50) gives the
            // direction (40,0,10).
            Car.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 5);
            player.Do("click RespawnTocheckpoint");
            AssertNear(new Vector3(0, 2, 50), Car.transform.position);
            AssertNear(Vector3.zero, Car.GetComponent<Rigidbody>().velocity);
            AssertNear(new Vector3(40, 0, 10).normalized, Car.transform.forward);
        }

        [Fact]
        public void ControlsReachTheCar()
        {
            var player = Level(5, () => PlayerPrefs.SetString("Mode", "Free"));
            var car = Car.GetComponent<VehicleParent>();
            // Each input button writes straight to VehicleParent, and SetBoost False also sets
            // accel back to 0.
            player.Do("click SetAccel 1");
            player.Do("click SetBrake 1");
            player.Do("click LR_Control 1");
            player.Do("click Air_LR_Control -1");
            Assert.True(car.accelInput == 1 && car.brakeInput == 1 && car.steerInput == 1 && car.rollInput == -1);
            player.Do("click SetBoost False");
            Assert.True(car.accelInput == 0 && !car.boostButton);

            // Tilt hides the steering buttons, turns on the accelerometer and saves GameMode;
            // Button brings the buttons back.
            player.Do("click SetControl Tilt");
            Assert.True(!Active("LR_Control 1") && Get<MobileInput>("Canvas")._Accelerometer);
            Assert.Equal("Tilt", PlayerPrefs.GetString("GameMode"));
            player.Do("click SetControl Button");
            Assert.True(Active("LR_Control -1"));
            player.Do("click Pause");
            // The pause panel's own control switch reaches the car's MobileInputGet and dims the
            // button control to 0.6.
            player.Do("click PausePanelControl Tilt");
            Assert.True(Car.GetComponent<MobileInputGet>().useAccelerometer);
            Assert.Equal(0.6f, Get<MobileInput>("Canvas").buttonCtrl.GetComponent<Image>().color.a);

            // RepairCar prints its message and stores CarRepaired as 1.
            Assert.Contains("Car repaired", player.Output("click RepairCar"));
            Assert.Equal(1, PlayerPrefs.GetFloat("CarRepaired"));
            // Resetpos turns upright a car rolled 80 degrees and puts it at (0,1,0).
            Car.transform.rotation = Quaternion.Euler(0, 90, 80);
            player.Do("click Resetpos");
            AssertNear(Vector3.up, Car.transform.up);
            AssertNear(new Vector3(0, 1, 0), Car.transform.position);
            // The slider sets the camera's swing and prints the new value.
            Assert.Contains("Camera swing 0.4", player.Output("slide Slider 0.4"));
            Assert.Equal(0.4f, Get<BasicCameraInput>("Main Camera").swing);

            // A saved Tilt mode steers the car from the start.
            player = Level(5, () => PlayerPrefs.SetString("GameMode", "Tilt"));
            // SetSteerWheel steers the car even though the steering buttons are hidden.
            player.Do("click SetSteerWheel 1");
            Assert.True(!Active("LR_Control 1") && Car.GetComponent<VehicleParent>().steerInput == 1);
        }

        [Fact]
        public void EscapePausesAndResumesAndThePausePanelRestartsAndGoesHome()
        {
            var player = Level(5, () =>
            {
                PlayerPrefs.SetInt("Sound", 0);
                PlayerPrefs.SetFloat("Share", 1);
            });
            // Escape stops time and shows the pause panel. Saved Sound 0 mutes the volume, and the
            // panel's achievement rows show sharing as done and the second task as not done,
            // without paying any coins.
            player.Do("key Escape");
            Assert.True(Time.timeScale == 0 && Active("Pause Panel"));
            Assert.Equal(0, AudioListener.volume);
            Assert.True(Get<AchievementData>("0").completeImage.gameObject.activeSelf);
            Assert.False(Get<AchievementData>("1").completeImage.gameObject.activeSelf);
            Assert.False(PlayerPrefs.HasKey("Coins"));
            player.Do("key Escape");
            Assert.True(Time.timeScale == 1 && !Active("Pause Panel"));

            player.Do("click Pause");
            player.Do("click Resume");
            Assert.True(Time.timeScale == 1 && !Active("Pause Panel"));
            player.Do("click Pause");
            // Restart stores LevelRestarted as 1, sets time back to normal and reloads scene 5.
            player.Do("click Restart");
            Assert.Equal(1, PlayerPrefs.GetFloat("LevelRestarted"));
            Assert.True(Time.timeScale == 1 && !Active("Pause Panel") && SceneManager.GetActiveScene().buildIndex == 5);
            player.Do("click Pause");
            // Home loads the Main Menu scene.
            player.Do("click Home");
            Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WinPopupDoublesTheRewardOnceAndLeaves()
        {
            var player = Level(5);
            foreach (string ring in new[] { "0 0 50", "40 0 60", "40 0 120" })
                player.Do("drive " + ring);
            player.Do("wait 5.1");
            // The 2x button doubles the 2000 reward to 4000 once; a second click finds no such
            // button.
            player.Do("click button2x");
            Assert.Equal(4000, PlayerPrefs.GetInt("Coins"));
            Assert.Equal("4000", Get<Text>("Reward").text);
            Assert.Contains("no button button2x", player.Output("click button2x"));
            // Time is stopped here so the test can check that the level screen sets it back to 1
            // before loading level selection.
            Time.timeScale = 0;
            player.Do("click LevelScreen");
            Assert.True(Time.timeScale == 1 && SceneManager.GetActiveScene().name == "Level Selection");
        }

        [Fact]
        public void AnalyticsOnLevelTenAndAdsOnlyAfterTheFirstRun()
        {
            // Start is used without a first frame so the ads object can be added before the scene
            // runs. That first frame then reports level 10, and Pause shows an interstitial.
            var player = Start(13, () => PlayerPrefs.SetInt("IsFirstRun", 1));
            new GameObject("Ads") { tag = "admob" }.AddComponent<adshandler>();
            Assert.Contains("Analytics: level 10", player.Output(""));
            Assert.Contains("Ad shown: interstitial", player.Output("click Pause"));

            // With IsFirstRun saved as 0, pausing shows no ad.
            player = Level(5, () => PlayerPrefs.SetInt("IsFirstRun", 0));
            Assert.DoesNotContain("Ad shown", player.Output("click Pause"));
        }
    }
}
