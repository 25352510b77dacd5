/*
 * Builds a night level and spawns the player's owned car in it, always with CarCrash. CreateNight
 * reads the 1-based selected level, takes the spawn from the level's CarPosition, spawns a parked
 * car at each LevelCar marker chosen by the marker's name, and places the finish at
 * FinishPosition. Awake then creates the car from the values CreateNight set.
 */
using UnityEngine;

public class InstantiateNight : MonoBehaviour
{
    public static InstantiateNight instance;

    public PlayerCars playerCars;
    public LevelData levelData;
    public GameObject finish;

    [HideInInspector]
    public BRIDAVEX.VehicleController currentCar;

    [HideInInspector]
    public int levelBonus;

    [HideInInspector]
    public float levelTime;


    int carIndex;

    Vector3 carPos;
    Quaternion carRot;

    Vector3 finishPos;
    Quaternion finishRot;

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

        CreateNight();

        CreatePlayerCar();
    }

    void CreatePlayerCar()
    {
        currentCar = Instantiate(playerCars.cars[carIndex], carPos, carRot);

        currentCar.gameObject.AddComponent<CarCrash>();
    }

    void CreateNight()
    {
        levelIndex = SaveManager.instance.selectedLevel - 1;
        carIndex = SaveManager.instance.OwnedCarIndex;



        GameObject level = Instantiate(levelData.levels[levelIndex].levelPrefab, Vector3.zero, Quaternion.identity);
        // Without a CarPosition, carPos and carRot keep their default values.
        if (level.GetComponentInChildren<CarPosition>())
        {
            CarPosition carPosition = level.GetComponentInChildren<CarPosition>();
            carPos = carPosition.transform.position;
            carRot = Quaternion.Euler(carPosition.transform.eulerAngles);
        }
        if (level.GetComponentInChildren<LevelCar>())
        {
            LevelCar[] levelCars = level.GetComponentsInChildren<LevelCar>();

            Vector3 levelPos;
            Quaternion levelRot;
            int levelCarIndex = 0;
            foreach (var item in levelCars)
            {
                // A marker named "2" spawns levelCars[2]; a name that does not parse yields index
                // 0.
                int.TryParse(item.name, out levelCarIndex);
                levelPos = item.transform.position;
                levelRot = Quaternion.Euler(item.transform.eulerAngles);
                Instantiate(levelData.levelCars[levelCarIndex], levelPos, levelRot);
            }
        }
        // The level must contain a FinishPosition.
        finishPos = level.GetComponentInChildren<FinishPosition>().transform.position;
        finishRot = Quaternion.Euler(level.GetComponentInChildren<FinishPosition>().transform.eulerAngles);

        if (finish != null)
        {
            // After this line, finish refers to the spawned copy rather than the source object.
            finish = Instantiate(finish, finishPos, finishRot);
            finish.SetActive(true);
        }

        // The bonus and time come from the same levels entry as the prefab.
        levelBonus = levelData.levels[levelIndex].levelBonus;
        levelTime = levelData.levels[levelIndex].levelTime;
    }

}
