/*
 * Spawns every AI pursuer prefab once the player's vehicle exists and points each one's
 * CarAIControl at that vehicle's transform.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using System.Collections;
using RVP;

public class PursuitLevel : MonoBehaviour
{
    public GameObject[] aiCars;

    private GameObject playerCar;

    private void Awake()
    {
        StartCoroutine(InitAiCars());
    }

    private IEnumerator InitAiCars()
    {
        // Polls once per frame until VehicleMenu.newVehicle is set, so spawning waits for the
        // player car.
        while (!VehicleMenu.newVehicle)
        {
            yield return new WaitForEndOfFrame();
        }

        playerCar = VehicleMenu.newVehicle;

        for (int i = 0; i < aiCars.Length; i++)
        {
            GameObject spawnedAiCar = Instantiate(aiCars[i]);

            spawnedAiCar.GetComponent<CarAIControl>().SetTarget(playerCar.transform);
        }
    }
}
