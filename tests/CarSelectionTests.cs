/*
 * Drives the main menu's car-selection screen through a scripted player. Each test seeds
 * PlayerPrefs in the lambda given to Menu, then issues commands such as "click …", "wait …" and
 * "drag …", and checks the scene's components and the saved prefs. The tests cover browsing (which
 * model shows, price, currency sprite, stat bar, lock and arrows) and buying with coins or gems,
 * with a video reward when short. They also cover camera moves and orbit dragging, previewing,
 * applying and resetting upgrade colours, fitting bumpers, and picking a mode that loads a scene
 * through the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class CarSelectionTests
    {
        /// <summary>
        /// A property rather than a field, so each use looks the component up again; after
        /// Host.LoadScene near the end of the upgrades test it finds the reloaded one.
        /// </summary>
        static CarSelection Cars => Get<CarSelection>("Main Menu");

        [Fact]
        public void BrowsingShowsEachCarsPriceStatsAndLock()
        {
            // Car0 set to 1 makes car 0 owned, so cars 1 and 2 are browsed as locked.
            var player = Menu(() => PlayerPrefs.SetInt("Car0", 1));
            player.Do("click Play");
            player.Do("click SelectCarButton 1");
            var cars = Cars;
            // One step right shows only car 1's model: 5000 in coins, a 0.7 speed bar, the lock
            // screen, and both arrows usable because car 1 has a neighbour on each side.
            Assert.True(cars.vehicleModel[1].vehicle.activeSelf && !cars.vehicleModel[0].vehicle.activeSelf);
            Assert.Equal("5000", cars.pricetext.text);
            Assert.Same(cars.coinImage, cars.cash.sprite);
            Assert.Equal(0.7f, cars.speedBar.fillAmount);
            Assert.True(cars.lockScreen.gameObject.activeSelf && cars.Leftbtn.interactable && cars.Rightbtn.interactable);
            player.Do("click SelectCarButton 1");
            // The second step reaches car 2, priced 10 in gems; the right arrow turns off there as
            // it is the last car, and browsing leaves the saved CarSelected at 0.
            Assert.Equal("10", cars.pricetext.text);
            Assert.Same(cars.gemImage, cars.cash.sprite);
            Assert.False(cars.Rightbtn.interactable);
            Assert.Equal(0, PlayerPrefs.GetInt("CarSelected"));

            // Element 1 of car 0's stored body colours is changed before going back, so the picker
            // check below shows that returning to the owned car takes its colour from that data.
            cars.vehicleModel[0].vehicle.GetComponent<UpgradeLoader>().upgradeData.bodyColors[1] = Color.red;
            player.Do("click SelectCarButton -1");
            player.Do("click SelectCarButton -1");
            Assert.False(cars.Leftbtn.interactable || cars.lockScreen.gameObject.activeSelf);
            Assert.True(cars.selectbutton.gameObject.activeSelf);
            Assert.Equal(Color.red, Get<UpgradeManager>("Upgrade Manager").colorPicker.CurrentColor);
        }

        [Fact]
        public void BuyingTakesThePriceOrOffersAVideoReward()
        {
            var player = Menu(() =>
            {
                // Both balances sit just below the prices met later: 4000 coins against 5000 for
                // car 1, and 9 gems against 10 for car 2.
                PlayerPrefs.SetInt("Coins", 4000);
                PlayerPrefs.SetInt("Gems", 9);
            });
            player.Do("click Play");
            player.Do("click SelectCarButton 1");
            player.Do("click BuyButtonPressed");
            Assert.True(Active("Watch Video Cash"));
            Assert.True(PlayerPrefs.GetInt("Coins") == 4000 && PlayerPrefs.GetInt("Car1") == 0);
            player.Do("click VideoAds_OnClick_Cash");
            Assert.False(Active("Watch Video Cash"));
            // The video reward lifts the shown coins from 4000 to 9000, so the next buy succeeds:
            // 9000 minus 5000 leaves 4000, and car 1 is unlocked and selected.
            Assert.Equal("9000", Get<MainMenu>("Main Menu").coinsText.text);
            player.Do("click BuyButtonPressed");
            Assert.True(PlayerPrefs.GetInt("Coins") == 4000 && PlayerPrefs.GetInt("Car1") == 1 && PlayerPrefs.GetInt("CarSelected") == 1);
            Assert.Equal(1, PlayerPrefs.GetFloat("VehiclePurchase"));
            Assert.True(Cars.upgradeButton.interactable && Cars.unLockedBG.activeSelf);
            Assert.Equal("4000", Get<MainMenu>("Main Menu").coinsText.text);

            player.Do("click SelectCarButton 1");
            player.Do("click BuyButtonPressed");
            // The gem path mirrors it: 9 gems is one short, the reward makes 10, and buying car 2
            // then spends all 10.
            Assert.True(Active("Watch Video Gem") && PlayerPrefs.GetInt("Car2") == 0);
            player.Do("click VideoAds_OnClick");
            Assert.False(Active("Watch Video Gem"));
            Assert.Equal("10", Get<MainMenu>("Main Menu").gemText.text);
            player.Do("click BuyButtonPressed");
            Assert.True(PlayerPrefs.GetInt("Gems") == 0 && PlayerPrefs.GetInt("Car2") == 1 && PlayerPrefs.GetInt("CarSelected") == 2);
        }

        [Fact]
        public void SelectionAndBackMoveTheCameraAndOrbitFollowsTheDrag()
        {
            var player = Menu(() => PlayerPrefs.SetInt("Car0", 1));
            Transform camera = Camera.main.transform, stand = GameObject.Find("Car Stand").transform;
            player.Do("click Play");
            // By 1.6 s startAnim is false, the orbit script is enabled and the camera is 15 units
            // from the stand, compared to one decimal place.
            player.Do("wait 1.6");
            var orbit = camera.GetComponent<MouseOrbit>();
            Assert.True(orbit.enabled && !Cars.startAnim);
            Assert.Equal(15, Vector3.Distance(camera.position, stand.position), 1);
            // The expected y angle is 10 × Time.time, so the stand turns at 10 degrees per second
            // of game time.
            Assert.Equal(10 * Time.time, stand.eulerAngles.y, 1);

            player.Do("click StartRotation");
            float x = orbit.x;
            // A 5-unit horizontal drag after StartRotation moves orbit.x by 20.
            player.Do("drag 5 0");
            Assert.Equal(x + 20, orbit.x, 2);
            player.Do("click SelectCarButton 1");
            player.Do("wait 1");
            Assert.Equal(x + 20 + 25 * 4, orbit.x, 2);

            player.Do("click backbtn");
            Assert.True(Cars.vehicleModel[0].vehicle.activeSelf && Active("Menu Buttons") && !Active("Car Selection"));
            player.Do("wait 3.6");
            Assert.False(Cars.startAnim);
            Assert.True(Vector3.Distance(camera.position, GameObject.Find("Main Menu View").transform.position) < 0.5f);

            player.Do("click Play");
            player.Do("click SelectCarButton 1");
            // Reopening starts from car 0 again, since one step right shows car 1 at 5000.
            Assert.True(Cars.vehicleModel[1].vehicle.activeSelf && Cars.pricetext.text == "5000");
            player.Do("click SelectCarButton -1");
            player.Do("click selectbtn");
            Assert.True(Active("Mode Panel") && !Active("Car Selection"));
        }

        [Fact]
        public void UpgradesPreviewKeepRestoreAndResetColoursAndFitBumpers()
        {
            var player = Menu(() =>
            {
                PlayerPrefs.SetInt("Car0", 1);
                PlayerPrefs.SetInt("Car2", 1);
            });
            player.Do("click Play");
            player.Do("click ToggleUpgradeMenu True");
            Assert.True(Active("Upgrade Menu") && !Active("SelectCarButton 1"));
            CarUpgradeData data = Cars.vehicleModel[0].vehicle.GetComponent<UpgradeLoader>().upgradeData;
            // A picked colour shows on the body material at once; leaving with BackButton without
            // ApplyColor puts back the white it had.
            player.Do("click CurrentColor Red");
            Assert.Equal(Color.red, data.bodyMaterial.GetColor("_Color"));
            player.Do("click BackButton");
            Assert.Equal(Color.white, data.bodyMaterial.GetColor("_Color"));
            // After ApplyColor, red is what BackButton restores, so the black preview is dropped.
            player.Do("click CurrentColor Red");
            player.Do("click ApplyColor");
            player.Do("click CurrentColor Black");
            player.Do("click BackButton");
            Assert.Equal(Color.red, data.bodyMaterial.GetColor("_Color"));
            player.Do("click ResetColor");
            Assert.True(data.bodyMaterial.GetColor("_Color") == Color.white && data.bodyColors[1] == Color.white);

            player.Do("wait 3");
            player.Do("click SelectFrontBumper 1");
            player.Do("click SelectFrontBumper 0");
            Transform bumpers = GameObject.Find("Front Bumpers").transform;
            // Choosing bumper 1 and then bumper 0 leaves a single clone under Front Bumpers, so
            // each choice replaces the last; it sits at the local position stored for that bumper
            // and the loader records index 0.
            Assert.True(bumpers.childCount == 1 && bumpers.GetChild(0).name == "Front Bumper 0(Clone)");
            Assert.Equal(0, Vector3.Distance(data.frontBumpers[0].position, bumpers.GetChild(0).localPosition), 3);
            Assert.Equal(0, data.currentUpgradeLoader.frontBumpersIndex);

            player.Do("click ToggleUpgradeMenu False");
            player.Do("click SelectCarButton 1");
            player.Do("click SelectCarButton 1");
            player.Do("click ToggleUpgradeMenu True");
            player.Do("click CurrentColor Red");
            // For car 2 the chosen colour goes to _SpecColor of its body material rather than
            // _Color.
            Assert.Equal(Color.red, Cars.vehicleModel[2].vehicle.GetComponent<UpgradeLoader>().upgradeData.bodyMaterial.GetColor("_SpecColor"));

            // The upgrade data are assets: the colour stays on the car when the menu loads again.
            Host.LoadScene(1);
            player.Do("");
            Assert.Equal(Color.red, Cars.vehicleModel[2].vehicle.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_SpecColor"));
        }

        [Fact]
        public void ModesSavePrefsAndLoadThroughTheLoadingScreen()
        {
            var player = Menu(() =>
            {
                PlayerPrefs.SetInt("Car0", 1);
                PlayerPrefs.SetInt("Coins", 300);
            });
            player.Do("click Play");
            player.Do("click selectbtn");
            Assert.Equal("300", Get<ModeSelection>("Mode Panel").coinsText.text);
            player.Do("click FreeMode False");
            // FreeMode False picks stunt play: IsStuntMode and StuntMode are 1, while Mode is
            // still saved as Free.
            Assert.True(PlayerPrefs.GetInt("IsStuntMode") == 1 && PlayerPrefs.GetFloat("StuntMode") == 1 && PlayerPrefs.GetString("Mode") == "Free");
            player.Do("");
            Assert.Equal(0.33f, GameObject.Find("Slider").GetComponent<Image>().fillAmount, 2);
            player.Do("wait 0.1");
            Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);

            player = Menu(() => PlayerPrefs.SetInt("Car0", 1));
            player.Do("click Play");
            player.Do("click selectbtn");
            player.Do("click FreeMode True");
            Assert.True(PlayerPrefs.GetInt("IsStuntMode") == 0 && PlayerPrefs.GetFloat("FreeMode") == 1);
            player.Do("wait 0.1");
            Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);

            player = Menu(() => PlayerPrefs.SetInt("Car0", 1));
            player.Do("click Play");
            player.Do("click selectbtn");
            player.Do("click CareerMode");
            // Career saves Mode as Career and goes to the Level Selection scene first; LoadLevel 5
            // then passes through the same loading screen, at 0.67 after 0.04 s, before build
            // index 5 is active.
            Assert.True(PlayerPrefs.GetString("Mode") == "Career" && SceneManager.GetActiveScene().name == "Level Selection");
            player.Do("click LoadLevel 5");
            player.Do("wait 0.04");
            Assert.Equal(0.67f, GameObject.Find("Slider").GetComponent<Image>().fillAmount, 2);
            player.Do("wait 0.04");
            Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
