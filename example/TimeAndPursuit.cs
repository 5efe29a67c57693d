// Scene 3, "Time Level", held behind a welcome popup and then timed; and the pursuit level (10), where
// AI cars chase the player's car.
using RVP;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using B = Example.Build;

namespace Example
{
    static class TimeAndPursuit
    {
        /// <summary>
        /// LevelUI.Build returns the car spawner, whose object also carries the Canvas and
        /// CanvasManager_; the three popups hang under it, inactive until timeLevel switches them
        /// on.
        /// </summary>
        public static void TimeLevel()
        {
            VehicleMenu spawner = LevelUI.Build();
            timeLevel level = B.Obj("Time Level").AddComponent<timeLevel>();
            level.canvas_ = spawner.GetComponent<Canvas>();
            level.levelTime = 60;
            level.playerPosition = new Vector3(10, 0, 20);
            level.playerRotation = new Vector3(1, 0, 0);
            level.welcomePopUp = B.Obj("Welcome PopUp", spawner.gameObject, active: false);
            B.Button("isLevelStarted True", level.welcomePopUp, () => level.isLevelStarted(true));
            level.timerObject = B.Obj("Time Counter", spawner.gameObject, active: false);
            level.timerText = B.Text("Time Text", level.timerObject);
            level.goToHomePopUp = B.Obj("Home PopUp", spawner.gameObject, active: false);
            // This line needs LevelUI.Build to have set CanvasManager_.completePopup to an object
            // holding a WinPopUp, whose Home handler the button reuses.
            B.Button("Home", level.goToHomePopUp, spawner.GetComponent<CanvasManager_>().completePopup.GetComponent<WinPopUp>().Home);
        }

        public static void Pursuit()
        {
            LevelUI.Build();
            // As a prefab, the police car sits outside the scene and gets no messages, so its
            // CarAIControl does not move this object itself.
            GameObject police = Host.MarkPrefab(B.Obj("Police Car"));
            police.transform.position = new Vector3(0, 0, -30);
            police.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
            police.AddComponent<CarAIControl>();
            B.Obj("Pursuit").AddComponent<PursuitLevel>().aiCars = new[] { police };
        }
    }
}
