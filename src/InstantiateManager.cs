/*
 * Builds a level for the mode in GameMode.gameType and spawns the player's owned car. Parking
 * loads the park map, a level prefab with parked cars and a finish. Checkpoint loads the city map,
 * ramps and a level whose CpPosition markers become the checkpoint route. Any other mode loads the
 * city and ramps and picks one of six fixed spawns. Each builder sets carIndex, carPos and carRot
 * before CreatePlayerCar reads them, and the level modes also fill levelBonus and levelTime.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameMode;

public class InstantiateManager : MonoBehaviour
{
    public static InstantiateManager instance;

    public PlayerCars playerCars;
    public LevelData levelData;
    public CheckpointData cpData;
    public GameObject finish;
    public GameObject parkMap;
    public GameObject cityMap;

    [HideInInspector]
    public BRIDAVEX.VehicleController currentCar;
    /// <summary>
    /// Holds the checkpoint transforms in the order GetComponentsInChildren returns them;
    /// CurrentCpPos indexes into this list.
    /// </summary>
    List<Transform> cpTransforms = new List<Transform>();
    
    [HideInInspector]
    public int levelBonus;

    [HideInInspector]
    public float levelTime;

    [HideInInspector]
    public int totalCpPoints;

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

        // Parking and checkpoint read selectedLevel; every other game type falls through to free
        // roam.
        if (GameMode.gameType == GameType.parking)
        {
            CreateParking();
        }
        else if (GameMode.gameType == GameType.checkpoint)
        {
            CreateCheckpoint();
        }
        else
        {
            CreateFree();
        }

        CreatePlayerCar();
    }

    void CreatePlayerCar()
    {
        currentCar = Instantiate(playerCars.cars[carIndex], carPos, carRot);

        if (GameMode.gameType == GameType.parking)
        {
            currentCar.gameObject.AddComponent<CarCrash>();
        }
    }

    void CreateParking()
    {
        // selectedLevel counts from 1, so level 1 reads levels[0].
        levelIndex = SaveManager.instance.selectedLevel - 1;
        carIndex = SaveManager.instance.OwnedCarIndex;

        carPos = new Vector3(-93f, 0, 99f);
        carRot = Quaternion.Euler(0, 180f, 0);

        Instantiate(parkMap, Vector3.zero, Quaternion.identity);

        GameObject level = Instantiate(levelData.levels[levelIndex].levelPrefab, Vector3.zero, Quaternion.identity);
        if (level.GetComponentInChildren<LevelCar>())
        {
            LevelCar[] levelCars = level.GetComponentsInChildren<LevelCar>();

            Vector3 levelPos;
            Quaternion levelRot;
            int levelCarIndex = 0;
            foreach (var item in levelCars)
            {
                // The marker's name selects the prefab: a marker named "3" spawns levelCars[3],
                // and a name that does not parse leaves 0, giving levelCars[0].
                int.TryParse(item.name, out levelCarIndex);
                levelPos = item.transform.position;
                // Euler of the marker's eulerAngles reproduces its world rotation.
                levelRot = Quaternion.Euler(item.transform.eulerAngles);
                Instantiate(levelData.levelCars[levelCarIndex], levelPos, levelRot);
            }
        }
        // The level must contain a FinishPosition.
        finishPos = level.GetComponentInChildren<FinishPosition>().transform.position;
        finishRot = Quaternion.Euler(level.GetComponentInChildren<FinishPosition>().transform.eulerAngles);

        if (finish != null)
        {
            // The field is replaced by the spawned copy, so later reads of finish get the
            // instance.
            finish = Instantiate(finish, finishPos, finishRot);
            finish.SetActive(true);
        }

        levelBonus = levelData.levels[levelIndex].levelBonus;
        levelTime = levelData.levels[levelIndex].levelTime;
    }

    void CreateCheckpoint()
    {
        levelIndex = SaveManager.instance.selectedLevel - 1;
        carIndex = SaveManager.instance.OwnedCarIndex;

        Instantiate(cityMap, Vector3.zero, Quaternion.identity);
        Instantiate(cpData.cpRamps, Vector3.zero, Quaternion.identity);

        GameObject level = Instantiate(cpData.levels[levelIndex].levelPrefab, Vector3.zero, Quaternion.identity);
        if (level.GetComponentInChildren<CarPosition>())
        {
            CarPosition carPosition = level.GetComponentInChildren<CarPosition>();
            carPos = carPosition.transform.position;
            carRot = Quaternion.Euler(carPosition.transform.eulerAngles);
        }

        if (level.GetComponentInChildren<CpPosition>())
        {
            CpPosition[] cpPositions = level.GetComponentsInChildren<CpPosition>();
            foreach (var item in cpPositions)
            {
                cpTransforms.Add(item.transform);
            }
        }

        // The level needs at least one CpPosition, because the first one is read next.
        totalCpPoints = cpTransforms.Count;

        // The checkpoint object is parented to the first marker's transform.
        Instantiate(cpData.checkpointObject, cpTransforms[0]);

        levelBonus = cpData.levels[levelIndex].levelBonus;
        levelTime = cpData.levels[levelIndex].levelTime;

    }

    void CreateFree()
    {
        // Free roam needs no level prefab; the car index and a random spawn are all
        // CreatePlayerCar needs.
        carIndex = SaveManager.instance.OwnedCarIndex;
        
        Instantiate(cityMap, Vector3.zero, Quaternion.identity);
        Instantiate(cpData.cpRamps, Vector3.zero, Quaternion.identity);

        RandomCarPos();
        
    }

    /// <summary>
    /// i must be in the range 0 to totalCpPoints - 1.
    /// </summary>
    public Transform CurrentCpPos(int i)
    {
        return cpTransforms[i];
    }

    /// <summary>
    /// Range(0, 6) returns 0 to 5, so one of the six cases always sets the spawn.
    /// </summary>
    public void RandomCarPos()
    {
        int index = Random.Range(0, 6);

        switch (index)
        {
            case 0:
                carPos = new Vector3(250, 10, -111);
                carRot = Quaternion.Euler(0, 0, 0);
                break;
            case 1:
                carPos = new Vector3(264, 0, -81);
                carRot = Quaternion.Euler(0, 90f, 0);
                break;
            case 2:
                carPos = new Vector3(315, 0, -31);
                carRot = Quaternion.Euler(0, 90f, 0);
                break;
            case 3:
                carPos = new Vector3(168, 0, -33);
                carRot = Quaternion.Euler(0, 180f, 0);
                break;
            case 4:
                carPos = new Vector3(280, 0, 85);
                carRot = Quaternion.Euler(0, 90f, 0);
                break;
            case 5:
                carPos = new Vector3(333, 0, 4);
                carRot = Quaternion.Euler(0, 0, 0);
                break;
        }
    }

}
