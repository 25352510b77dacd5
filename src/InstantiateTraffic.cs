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

    int levelIndex;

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
        currentCar = Instantiate(playerCars.cars[carIndex], carPos, carRot) as BRIDAVEX.VehicleController;

        currentCar.gameObject.AddComponent<CarCrash>();
    }

    void CreateTraffic()
    {
        levelIndex = SaveManager.instance.selectedLevel - 1;
        carIndex = SaveManager.instance.OwnedCarIndex;

        LevelsTraffic levelTraffic = levelData.levelsTraffic[levelIndex];
        Instantiate(maps[levelTraffic.levelMapIndex], Vector3.zero, Quaternion.identity);
        GameObject level = Instantiate(levelTraffic.levelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        if (level.GetComponentInChildren<CarPosition>())
        {
            CarPosition carPosition = level.GetComponentInChildren<CarPosition>();
            carPos = carPosition.transform.position;
            carRot = Quaternion.Euler(carPosition.transform.eulerAngles);
        }

        levelBonus = levelTraffic.levelBonus;
    }
}
