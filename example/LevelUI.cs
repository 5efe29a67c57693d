// What every driving level holds: the camera, the player's cars, and the canvas tagged "Canves" with
// the car spawner, the HUD, the controls, the pause panel and the win and lose popups.
using RVP;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// Builds what the free-roam scene needs before it adds its own objects. FreeRoamScene then
    /// finds the HUD by its name "HUD", so that name must stay.
    /// </summary>
    static class LevelUI
    {
        /// <summary>The cars to spawn, one per car of the car selection.</summary>
        static GameObject[] Cars()
        {
            // The array order is the spawner's order, with car i named "Car i".
            var cars = new GameObject[3];
            for (int i = 0; i < cars.Length; i++)
            {
                // Each car is tagged "Car", which is the tag Player.Drive looks for. It is passed
                // through Host.MarkPrefab before its components are added.
                GameObject car = Host.MarkPrefab(B.Obj("Car " + i, tag: "Car"));
                car.AddComponent<Rigidbody>();
                car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
                car.AddComponent<VehicleParent>();
                car.AddComponent<VehicleDebug>();
                car.AddComponent<MobileInputGet>();
                // Each car holds an empty child tagged "CameraPivot".
                B.Obj("Camera Pivot", car, tag: "CameraPivot");
                cars[i] = car;
            }
            return cars;
        }

        public static VehicleMenu Build()
        {
            // The camera gets BasicCameraInput and SmoothFollow; the follow reference is kept for
            // the camera-offset button.
            GameObject camera = B.MainCamera();
            camera.AddComponent<BasicCameraInput>();
            SmoothFollow follow = camera.AddComponent<SmoothFollow>();
            B.Obj("Directional Light").AddComponent<Light>();
            B.Obj("Arrow", tag: "Arrow");

            // The canvas tag is spelled "Canves", and that exact string is the tag set here.
            GameObject canvas = B.Obj("Canvas", tag: "Canves");
            canvas.AddComponent<Canvas>();
            VehicleMenu spawner = canvas.AddComponent<VehicleMenu>();
            spawner.vehicles = Cars();
            // The spawner plays its level-complete clip through an AudioSource on the canvas
            // itself.
            spawner.audio_ = canvas.AddComponent<AudioSource>();
            spawner.levelComplete = new AudioClip { name = "level complete" };
            CanvasManager_ hud = canvas.AddComponent<CanvasManager_>();
            MobileInput input = canvas.AddComponent<MobileInput>();

            // The HUD.
            hud.HUD_ = B.Obj("HUD", canvas);
            // The HUD buttons mix handlers: skip and checkpoint go to CanvasManager_, while reset
            // and pause go to MobileInput.
            hud.skipbtn = B.Button("SkipBtn", hud.HUD_, hud.SkipBtn);
            hud.respawnToCheckPoint_Btn = B.Button("RespawnTocheckpoint", hud.HUD_, hud.RespawnTocheckpoint);
            hud.resetPos_Btn = B.Button("Resetpos", hud.HUD_, input.Resetpos);
            hud.pauseButton = B.Button("Pause", hud.HUD_, input.Pause);
            // The skip panel starts inactive and is opened only by the SkipPopUp button.
            GameObject skip = B.Obj("Skip Panel", hud.HUD_, active: false);
            // SkipPopUp is a child of the skip button's object, so Player.FindActive reaches it
            // only while that button is active. Its handlers run in order: hud.SkipPopUp, then the
            // panel is turned on.
            B.Button("SkipPopUp", hud.skipbtn.gameObject, hud.SkipPopUp).onClick.AddListener(() => hud.GameObject_On(skip));
            hud.skipBtn_Gem = B.Button("skipCheckPoint_Gem", skip, hud.skipCheckPoint_Gem);
            // The gem button runs skipCheckPoint_Gem first and then closes the skip panel.
            hud.skipBtn_Gem.onClick.AddListener(() => hud.GameObject_Off(skip));
            B.Button("GameObject_Off Skip Panel", skip, () => hud.GameObject_Off(skip));
            // The timer object starts inactive, so its Timer text is hidden until something turns
            // it on.
            hud.levelTimer = B.Obj("Level Timer", hud.HUD_, active: false);
            hud.timerText = B.Text("Timer", hud.levelTimer);
            hud.stuntScore = B.Obj("Stunt Score", hud.HUD_);
            hud.cashObject = B.Obj("Cash", hud.HUD_);
            hud.gemText = B.Text("Gem Text", hud.cashObject);

            // The controls.
            input.leftButton = B.Button("LR_Control -1", hud.HUD_, () => input.LR_Control(-1)).gameObject;
            // leftButton and rightButton hold the buttons' GameObjects, not the Button components.
            input.rightButton = B.Button("LR_Control 1", hud.HUD_, () => input.LR_Control(1)).gameObject;
            B.Button("Air_LR_Control -1", hud.HUD_, () => input.Air_LR_Control(-1));
            B.Button("Air_LR_Control 1", hud.HUD_, () => input.Air_LR_Control(1));
            // This makes two buttons per control, for example "SetAccel 0" and "SetAccel 1". Each
            // lambda captures its own f, because a foreach variable is fresh in every iteration.
            foreach (float f in new[] { 0f, 1f })
            {
                B.Button("SetAccel " + f, hud.HUD_, () => input.SetAccel(f));
                B.Button("SetBrake " + f, hud.HUD_, () => input.SetBrake(f));
                B.Button("SetEbrake " + f, hud.HUD_, () => input.SetEbrake(f));
                B.Button("SetSteer " + f, hud.HUD_, () => input.SetSteer(f));
                B.Button("SetSteerWheel " + f, hud.HUD_, () => input.SetSteerWheel(f));
            }
            B.Button("SetBoost True", hud.HUD_, () => input.SetBoost(true));
            B.Button("SetBoost False", hud.HUD_, () => input.SetBoost(false));
            B.Button("SetControl Tilt", hud.HUD_, () => input.SetControl("Tilt"));
            B.Button("SetControl Button", hud.HUD_, () => input.SetControl("Button"));
            B.Button("RepairCar", hud.HUD_, input.RepairCar);
            // The slider's value is dropped; CamSlider is called with no argument on every change.
            B.Obj("Slider", hud.HUD_).AddComponent<Slider>().onValueChanged.AddListener(value => input.CamSlider());
            B.Button("AddCameraYOffset 180", hud.HUD_, () => follow.AddCameraYOffset(180));

            // The popups.
            hud.completePopup = B.Obj("LevelComplete PopUp", canvas, active: false);
            // A single WinPopUp instance serves both popups. The lose popup's Restart and Home
            // call this instance's handlers.
            WinPopUp win = hud.completePopup.AddComponent<WinPopUp>();
            // The reward text starts as "2000".
            win.rewardText = B.Text("Reward", hud.completePopup, "2000");
            win.btn2x = B.Button("button2x", hud.completePopup, win.button2x);
            B.Button("LevelScreen", hud.completePopup, win.LevelScreen);
            B.Button("Restart", hud.completePopup, win.Restart);
            B.Button("Home", hud.completePopup, win.Home);
            hud.losePopup = B.Obj("Lose PopUp", canvas, active: false);
            // These buttons reuse the names "Restart" and "Home". Player.Click picks the first
            // active match in tree order, so only one of the popups should be active at a time.
            B.Button("Restart", hud.losePopup, win.Restart);
            B.Button("Home", hud.losePopup, win.Home);

            // The pause panel, with the achievement rows that only show what is met.
            input.pausePanel = B.Obj("Pause Panel", canvas, active: false);
            // The pause panel starts inactive and is reached through input.pausePanel.
            PausePanel pause = input.pausePanel.AddComponent<PausePanel>();
            B.Button("Resume", input.pausePanel, pause.Resume);
            B.Button("Restart", input.pausePanel, pause.Restart);
            B.Button("Home", input.pausePanel, pause.Home);
            input.tiltCtrl = B.Button("PausePanelControl Tilt", input.pausePanel, () => input.PausePanelControl("Tilt"));
            input.buttonCtrl = B.Button("PausePanelControl Button", input.pausePanel, () => input.PausePanelControl("Button"));
            // Rows built with pausePanel set to true get no collect or skip buttons.
            B.AchievementRows(B.Obj("Pause Achievements", input.pausePanel).AddComponent<AchievementManager>(), true);
            return spawner;
        }
    }
}
