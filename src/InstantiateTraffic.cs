/*
 * Awake builds the traffic level before the player car, because CreateTraffic sets the car index,
 * position and rotation that CreatePlayerCar reads.
 */
using UnityEngine;

/// <summary>
/// Builds a traffic level: the map its levelMapIndex picks, the level prefab, then the player car
/// at the prefab's CarPosition.
/// </summary>
public class InstantiateTraffic : MonoBehaviour
{
    public static InstantiateTraffic instance;

    public PlayerCars playerCars;
    public LevelData levelData;
    public GameObject[] maps;

    [HideInInspector]
    public BRIDAVEX.VehicleController currentCar;

    [HideInInspector]
    public int levelBonus;


    int carIndex;

    Vector3 carPos;
    Quaternion carRot;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        CreateTraffic();

        CreatePlayerCar();
    }

    void CreatePlayerCar()
    {
        // If the level has no CarPosition, carPos and carRot keep their default values.
        currentCar = Instantiate(playerCars.cars[carIndex], carPos, carRot);

        // The component is added to the spawned clone, so the car prefab itself stays unchanged.
        currentCar.gameObject.AddComponent<CarCrash>();
    }

    void CreateTraffic()
    {
        carIndex = SaveManager.instance.OwnedCarIndex;

        // selectedLevel counts from 1, so level 1 reads levelsTraffic[0].
        LevelsTraffic levelTraffic = levelData.levelsTraffic[SaveManager.instance.selectedLevel - 1];
        Instantiate(maps[levelTraffic.levelMapIndex], Vector3.zero, Quaternion.identity);
        GameObject level = Instantiate(levelTraffic.levelPrefab, Vector3.zero, Quaternion.identity);
        CarPosition carPosition = level.GetComponentInChildren<CarPosition>();
        if (carPosition)
        {
            carPos = carPosition.transform.position;
            // Rebuilds the rotation from the marker's world Euler angles.
            carRot = Quaternion.Euler(carPosition.transform.eulerAngles);
        }

        levelBonus = levelTraffic.levelBonus;
    }
}
