using UnityEngine;

namespace RVP
{
    /// <summary>
    /// The level's car spawner. The GameOver and LevelComplete messages sent to it are handled by
    /// CanvasManager_ on the same object.
    /// </summary>
    public class VehicleMenu : MonoBehaviour
    {
        public GameObject[] vehicles;               // the cars to choose from, by CarSelected index
        public Vector3 spawnPoint;
        public Vector3 spawnRot;                    // the direction the car faces when it spawns
        public AudioSource audio_;
        public AudioClip levelComplete;

        public static GameObject newVehicle;        // the car spawned in this level

        void Start()
        {
            newVehicle = Instantiate(vehicles[PlayerPrefs.GetInt("CarSelected", 0)], spawnPoint, Quaternion.LookRotation(spawnRot, GlobalControl.worldUpDir));
        }
    }
}
