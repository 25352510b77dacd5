/*
 * Spawns the player's car for the drift scene when this object wakes. CreateDrift reads the owned
 * car index and fixes the spawn pose, so it must run before CreatePlayerCar. CreatePlayerCar
 * instantiates that prefab from playerCars.cars and attaches DriftAddOn.
 */
using UnityEngine;
using BRIDAVEX;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InstantiateDrift : MonoBehaviour
{
    public static InstantiateDrift instance;
    public PlayerCars playerCars;
    [HideInInspector] public VehicleController currentCar;

    private int carIndex;
    private Vector3 carPos;
    private Quaternion carRot;
    private Vector3 finishPos;
    private Quaternion finishRot;

    private void Awake() 
    {
        if (instance == null)
        {
            instance = this;
        }
        else 
        {
            Destroy(gameObject);
        }

        CreateDrift();
        CreatePlayerCar();
    }

    private void CreatePlayerCar() 
    {
        currentCar = Instantiate(playerCars.cars[carIndex], carPos, carRot);
        currentCar.gameObject.AddComponent<DriftAddOn>();
    }

    private void CreateDrift() 
    {
        carIndex = SaveManager.instance.OwnedCarIndex;

        // Fixed spawn at (16, 0, -19), turned 90 degrees about Y.
        carPos = new Vector3(16, 0, -19);
        carRot = Quaternion.Euler(new Vector3(0, 90.0f, 0));
    }
}
