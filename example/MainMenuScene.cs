// Scene 1, "Main Menu": the menu and its panels (settings, quit, rate, achievements), car selection
// with upgrades and the watch-video popups, and the mode panel.
using System;
using RVP;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// Builds the menu scene in one pass. First it creates the panels, then it hands each panel to
    /// every component that toggles it, and only after that wires the buttons.
    /// </summary>
    public static class MainMenuScene
    {
        /// <summary>The display cars' upgrade data, assets that keep their state for the whole run.</summary>
        public static readonly CarUpgradeData[] upgradeData = new CarUpgradeData[3];

        /// <summary>
        /// The panels must exist before the wiring below, because the chained assignments hand the
        /// same objects to several components.
        /// </summary>
        public static void Build()
        {
            GameObject camera = B.MainCamera();
            B.Obj("Directional Light").AddComponent<Light>().shadows = LightShadows.Soft;
            // The ads object is tagged "admob" and created active.
            B.Ads();
            // Two empty transforms mark where the camera sits for the menu view and for car
            // selection.
            Transform menuView = B.Obj("Main Menu View").transform, carView = B.Obj("Car Selection View").transform;
            // The chained assignment gives both the menu view and the camera the point (0, 5,
            // -15), so the camera starts at the menu view.
            menuView.position = camera.transform.position = new Vector3(0, 5, -15);
            carView.position = new Vector3(0, 2, -6);
            // The car-selection view is closer to the stand, at (0, 2, -6), and pitched 10 degrees
            // down about x.
            carView.eulerAngles = new Vector3(10, 0, 0);
            GameObject stand = B.Obj("Car Stand");
            // The stand carries a RotateCamera with speed 10. The display cars are its children.
            stand.AddComponent<RotateCamera>().speed = 10;

            GameObject menuObject = B.Obj("Main Menu");
            menuObject.AddComponent<AudioSource>();
            // MainMenu, CarSelection, BackButtonInput, FacebookShare and an AudioSource all share
            // this one object. The object is also handed back to two of them as the main menu.
            MainMenu menu = menuObject.AddComponent<MainMenu>();
            CarSelection cars = menuObject.AddComponent<CarSelection>();
            BackButtonInput back = menuObject.AddComponent<BackButtonInput>();
            FacebookShare share = menuObject.AddComponent<FacebookShare>();
            GameObject buttons = B.Obj("Menu Buttons", menuObject);
            menu.coinsText = B.Text("Coins", menuObject);
            menu.gemText = B.Text("Gems", menuObject);

            // Every panel starts inactive except the achievement panel. Its content, the
            // "Achievements" child, starts inactive instead.
            GameObject settingsObject = B.Obj("Setting Panel", active: false);
            GameObject quit = B.Obj("Quit Panel", active: false);
            GameObject rate = B.Obj("Rate Panel", active: false);
            GameObject achievementPanel = B.Obj("Achievement Panel");
            GameObject selection = B.Obj("Car Selection", active: false);
            GameObject modeObject = B.Obj("Mode Panel", active: false);
            GameObject upgradeMenu = B.Obj("Upgrade Menu", active: false);
            GameObject videoCash = B.Obj("Watch Video Cash", active: false), videoGem = B.Obj("Watch Video Gem", active: false);

            // Each chained line gives several components the same panel. Replacing a panel
            // therefore means changing only its line here.
            menu.modePanel = back.modeSelection = cars.gameMode = modeObject;
            menu.quitPanel = back.quitPanel = quit;
            menu.carSelectionMenu = back.carSelection = cars.carselectm = selection;
            menu.SettingPanel = back.settingPanel = settingsObject;
            menu.ratePlanel = rate;
            back.achievementPanel = achievementPanel;
            back.mainMenu = cars.mainmenu = menuObject;

            // The menu's own buttons.
            Button play = B.Button("Play", buttons, menu.Play);
            // Play runs menu.Play, then cars.carslectmenu, then moves the camera with
            // CamPosition("CarSelection"), in the order they were added.
            play.onClick.AddListener(cars.carslectmenu);
            play.onClick.AddListener(() => cars.CamPosition("CarSelection"));
            B.Button("Setting", buttons, menu.Setting);
            menu.achievementStatus = B.Button("achievementbtn_", buttons, menu.achievementbtn_);
            B.Button("QuitPanel", buttons, menu.QuitPanel);
            B.Button("MoreGames", buttons, menu.MoreGames);
            B.Button("Like", buttons, menu.Like);
            B.Button("PrivacyPolicy", buttons, menu.PrivacyPolicy);
            // FaceBook runs menu.FaceBook and then share.facebook_share.
            B.Button("FaceBook", buttons, menu.FaceBook).onClick.AddListener(share.facebook_share);
            B.Button("share_Image", buttons, share.share_Image);
            B.Button("FacebookLike", buttons, share.FacebookLike);
            B.Button("Applicationquit_", quit, menu.Applicationquit_);
            B.Button("QuitpanelOFF", quit, menu.QuitpanelOFF);
            // The rate panel is closed through CarSelection's GameObject_Off, not through
            // MainMenu.
            B.Button("GameObject_Off Rate Panel", rate, () => cars.GameObject_Off(rate));

            // Settings.
            SettingPanel settings = settingsObject.AddComponent<SettingPanel>();
            // isMainMenu marks this SettingPanel as the main-menu one.
            settings.isMainMenu = true;
            // The on and off sprites come from the shared per-name cache.
            settings.onImage_ = B.Sprite("on");
            settings.offImage_ = B.Sprite("off");
            settings.coinText = B.Text("Coins", settingsObject);
            settings.gemText = B.Text("Gems", settingsObject);
            settings.soundON = B.Button("Sound True", settingsObject, () => settings.Sound(true));
            settings.soundOFF = B.Button("Sound False", settingsObject, () => settings.Sound(false));
            // Quality buttons exist only for levels 0 and 2.
            settings.lowSetting = B.Button("qualiySetting_ 0", settingsObject, () => settings.qualiySetting_(0));
            settings.highSetting = B.Button("qualiySetting_ 2", settingsObject, () => settings.qualiySetting_(2));
            settings.shadowOn = B.Button("ShadowChangeOn", settingsObject, settings.ShadowChangeOn);
            settings.shadowOff = B.Button("ShadowChangeOff", settingsObject, settings.ShadowChangeOff);
            // These control-mode buttons sit on the settings panel, but the fields and handlers
            // belong to MainMenu.
            menu.tiltCtrl = B.Button("SetControlsMode Tilt", settingsObject, () => menu.SetControlsMode("Tilt"));
            menu.buttonCtrl = B.Button("SetControlsMode Button", settingsObject, () => menu.SetControlsMode("Button"));
            B.Button("CloseSettPanel", settingsObject, menu.CloseSettPanel);

            // Achievements: child 0 of the panel holds the manager and its rows "0", "1" and "2".
            GameObject achievements = B.Obj("Achievements", achievementPanel, active: false);
            AchievementManager manager = B.Obj("Achievement Manager", achievements).AddComponent<AchievementManager>();
            menu.achiementManager_ = manager;
            manager.coinsText = B.Text("Coins", achievements);
            manager.gemText = B.Text("Gems", achievements);
            // The manager shares the menu's achievement button instead of getting its own.
            manager.achievementStatus = menu.achievementStatus;
            // The skip popup starts inactive, and its title and price texts are fixed strings.
            manager.skipPopUP = B.Obj("Skip PopUp", achievements, active: false);
            B.Text("Skip Title", manager.skipPopUP, "Skip this task for 3 gems?");
            B.Text("Skip Price", manager.skipPopUP, "3");
            B.Button("SkipPopUP False", manager.skipPopUP, () => manager.SkipPopUP(false));
            B.Button("skipButton", manager.skipPopUP, manager.skipButton);
            // This video button gets a CanvasGroup, unlike the two watch-video buttons further
            // down.
            VideoAdButton(B.Button("ShowVideoAds", manager.skipPopUP, menu.ShowVideoAds), true);
            manager.gemPopUP = B.Obj("Gem PopUp", achievements, active: false);
            B.Button("GempPopUPBtn_", manager.gemPopUP, manager.GempPopUPBtn_);
            // The menu rows get collect and skip buttons. Each skip button runs SkipObject for its
            // row and then SkipPopUP(true).
            B.AchievementRows(manager, false);
            // Back runs menu.achieveBackbtn_ first and then manager.AchievementStatus.
            B.Button("achieveBackbtn_", achievements, menu.achieveBackbtn_).onClick.AddListener(manager.AchievementStatus);

            // Car selection, with a display car per choice on the stand.
            cars.cam_ = camera;
            cars.carSelectionTransform = carView;
            cars.mainMenuTransform = menuView;
            // The orbit starts disabled, centred on the stand, with the selection panel as its
            // panel.
            MouseOrbit orbit = camera.AddComponent<MouseOrbit>();
            orbit.enabled = false;
            orbit.panel = selection;
            orbit.target = stand.transform;
            cars.mouseOrbit_ = orbit;
            cars.coinImage = B.Sprite("coin");
            cars.gemImage = B.Sprite("gem");
            // The left and right buttons each call SelectCarButton first and then MoveToNextCar on
            // the stand.
            cars.Leftbtn = B.Button("SelectCarButton -1", selection, () => cars.SelectCarButton(-1));
            cars.Leftbtn.onClick.AddListener(() => orbit.MoveToNextCar(stand.transform));
            cars.Rightbtn = B.Button("SelectCarButton 1", selection, () => cars.SelectCarButton(1));
            cars.Rightbtn.onClick.AddListener(() => orbit.MoveToNextCar(stand.transform));
            B.Button("StartRotation", selection, orbit.StartRotation);
            cars.selectbutton = B.Button("selectbtn", selection, cars.selectbtn);
            cars.buy_Btn = B.Button("BuyButtonPressed", selection, cars.BuyButtonPressed);
            cars.upgradeButton = B.Button("ToggleUpgradeMenu True", selection, () => cars.ToggleUpgradeMenu(true));
            B.Button("backbtn", selection, cars.backbtn);
            cars.priceBG = B.Obj("Price", selection);
            // The currency image and the price text both sit under the Price object.
            cars.cash = B.Image("Currency", cars.priceBG);
            cars.pricetext = B.Text("Price Text", cars.priceBG);
            cars.unLockedBG = B.Obj("Unlocked", selection);
            cars.lockScreen = B.Image("Lock", selection);
            cars.speedBar = B.Image("Speed", selection);
            cars.gripBar = B.Image("Grip", selection);
            cars.weightBar = B.Image("Weight", selection);
            cars.turboBar = B.Image("Turbo", selection);
            // Entry i uses upgradeData[i], so this order has to match that array. Car 0 costs 0
            // coins, car 1 costs 5000 coins, and car 2 costs 10 gems and has a specular body.
            cars.vehicleModel = new[]
            {
                DisplayCar(stand, 0, "Coin", 0, 0, 0.5f, 0.6f, 0.4f, 0.3f, false),
                DisplayCar(stand, 1, "Coin", 5000, 0, 0.7f, 0.5f, 0.6f, 0.5f, false),
                DisplayCar(stand, 2, "Gem", 0, 10, 0.9f, 0.8f, 0.7f, 0.9f, true),
            };

            // Watch-video offers for a shortfall.
            cars.watchVideoCash = videoCash;
            // The gem watch-video panel is also CarSelection's video-ad popup.
            cars.watchVideoGem = cars.videoAdPopUP = videoGem;
            // Passing false adds no CanvasGroup, and IsVideoAdAvailable is told as much.
            VideoAdButton(B.Button("VideoAds_OnClick_Cash", videoCash, cars.VideoAds_OnClick_Cash), false);
            B.Button("GameObject_Off Watch Video Cash", videoCash, () => cars.GameObject_Off(videoCash));
            VideoAdButton(B.Button("VideoAds_OnClick", videoGem, cars.VideoAds_OnClick), false);
            B.Button("GameObject_Off Watch Video Gem", videoGem, () => cars.GameObject_Off(videoGem));
            // The gem offer can be opened straight from the selection panel.
            B.Button("GameObject_On Watch Video Gem", selection, () => cars.GameObject_On(videoGem));

            // Upgrades: the manager lives on an active object so that its instance is set at start.
            UpgradeManager upgrades = B.Obj("Upgrade Manager").AddComponent<UpgradeManager>();
            // The upgrade menu starts inactive and carries the ColorPicker that the manager uses.
            cars.upgradeMenu = upgradeMenu;
            ColorPicker picker = upgradeMenu.AddComponent<ColorPicker>();
            upgrades.colorPicker = picker;
            upgrades.leftButton = B.Button("PreviousUpgrade", upgradeMenu, upgrades.PreviousUpgrade);
            upgrades.rightButton = B.Button("NextUpgrade", upgradeMenu, upgrades.NextUpgrade);
            B.Button("SelectUpgrade", upgradeMenu, upgrades.SelectUpgrade);
            foreach ((string name, Color color) in new[] { ("Red", Color.red), ("White", Color.white), ("Black", Color.black) })
                B.Button("CurrentColor " + name, upgradeMenu, () => picker.CurrentColor = color).onClick.AddListener(upgrades.SetColor);
            B.Button("ApplyColor", upgradeMenu, upgrades.ApplyColor);
            B.Button("BackButton", upgradeMenu, upgrades.BackButton);
            B.Button("ResetColor", upgradeMenu, upgrades.ResetColor);
            // Bumper indexes 0 and 1 match the two front bumpers each display car's data holds.
            B.Button("SelectFrontBumper 0", upgradeMenu, () => upgrades.SelectFrontBumper(0));
            B.Button("SelectFrontBumper 1", upgradeMenu, () => upgrades.SelectFrontBumper(1));
            B.Button("ToggleUpgradeMenu False", upgradeMenu, () => cars.ToggleUpgradeMenu(false));

            // The mode panel.
            ModeSelection mode = modeObject.AddComponent<ModeSelection>();
            // The mode panel has its own coin and gem texts, separate from the menu's and the
            // settings panel's.
            mode.coinsText = B.Text("Coins", modeObject);
            mode.gemText = B.Text("Gems", modeObject);
            // Both free-mode buttons call the same handler, one with true and one with false.
            B.Button("FreeMode True", modeObject, () => menu.FreeMode(true));
            B.Button("FreeMode False", modeObject, () => menu.FreeMode(false));
            B.Button("CareerMode", modeObject, menu.CareerMode);
            B.Button("TrickMode", modeObject, menu.TrickMode);
            B.Button("Back", modeObject, menu.Back);
        }

        /// <summary>
        /// The CanvasGroup, when asked for, goes on before IsVideoAdAvailable, so it is already
        /// there when the check is added.
        /// </summary>
        static void VideoAdButton(Button button, bool isCanvasGroup)
        {
            if (isCanvasGroup)
                button.gameObject.AddComponent<CanvasGroup>();
            IsVideoAdAvailable check = button.gameObject.AddComponent<IsVideoAdAvailable>();
            check.adsButton = button;
            check.isCanvasGroup = isCanvasGroup;
        }

        /// <summary>A display car with its upgrade data: two front bumpers to choose from, and the four part parents.</summary>
        static CarSelection.Vehicle DisplayCar(GameObject stand, int index, string type, int price, int gem, float speed, float grip, float weight, float turbo, bool specular)
        {
            // Each display car starts inactive under the stand.
            GameObject car = B.Obj("Car " + index, stand, active: false);
            // upgradeData is static, so a later Build reuses the data made the first time for this
            // index. Only the car objects are new.
            CarUpgradeData data = upgradeData[index];
            if (data == null)
            {
                // The chained assignment stores the new asset in the shared array and in the local
                // at once.
                upgradeData[index] = data = ScriptableObject.CreateInstance<CarUpgradeData>();
                data.name = "Car " + index + " Upgrades";
                // Both body colours start white.
                data.bodyColors = new[] { Color.white, Color.white };
                data.bodyMaterial = new Material { name = "Body " + index };
                data.isSpecular = specular;
                data.frontBumpers = new CarUpgradeData.CustomizablePart[2];
                for (int i = 0; i < 2; i++)
                {
                    data.frontBumpers[i].customPart = Host.MarkPrefab(B.Obj("Front Bumper " + i));
                    // Bumper i sits at y 0.3 and z 2 + i × 0.2, which is z 2 for bumper 0 and z
                    // 2.2 for bumper 1.
                    data.frontBumpers[i].position = new Vector3(0, 0.3f, 2 + i * 0.2f);
                    data.frontBumpers[i].rotation = Quaternion.identity;
                }
            }
            // The renderer shares the data's body material, so every build of this car index uses
            // one material.
            car.AddComponent<MeshRenderer>().sharedMaterial = data.bodyMaterial;
            car.AddComponent<UpgradeLoader>().upgradeData = data;
            // SetUpgradeData gets the same data, plus four empty parents for the left and right
            // panels and the front and rear bumpers.
            SetUpgradeData parts = car.AddComponent<SetUpgradeData>();
            parts.upgradeData = data;
            parts.leftPanelsparent = B.Obj("Left Panels", car);
            parts.rightPanelsparent = B.Obj("Right Panels", car);
            parts.frontBumpersparent = B.Obj("Front Bumpers", car);
            parts.rearBumpersparent = B.Obj("Rear Bumpers", car);
            // Every display car uses a camera distance of 6.
            return new CarSelection.Vehicle { vehicle = car, type = type, vehiclePrice = price, gem = gem, vehicleSpeed = speed, vehicleGrip = grip, vehicleWeight = weight, vehicleTurbo = turbo, camDistance = 6 };
        }
    }
}
