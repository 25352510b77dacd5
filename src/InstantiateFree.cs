/*
 * Builds a free-roam session and swaps challenge layouts in and out of it. Awake takes the owned
 * car index and one of three fixed spawns, creates that car with a CarCrash component, then places
 * two to six challenge objects and two to seven money pickups at distinct random slots. Each
 * Create*Challenge method lays objects out at a random level's markers under a named child
 * container, sets GameManagerFree's totalCount and moves the car onto the level's CarPosition
 * after a delay. Its Destroy counterpart removes that container by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InstantiateFree : MonoBehaviour
{
    public static InstantiateFree instance;

    public PlayerCars playerCars;
    public FreeData freeData;

    [HideInInspector]
    public BRIDAVEX.VehicleController currentCar;
    /// <summary>
    /// A random ordering of 0–8; its leading entries pick distinct CpPosition slots.
    /// </summary>
    List<int> randomChallenge = new List<int>();
    /// <summary>
    /// A random ordering of 0–20, used the same way for MoneyPos slots.
    /// </summary>
    List<int> randomMoney = new List<int>();

    /// <summary>
    /// Each object's name equals its index in this list.
    /// </summary>
    public List<GameObject> challengeObjects = new List<GameObject>();
    /// <summary>
    /// Indices that ActivateChallenges keeps hidden.
    /// </summary>
    public List<int> removedChallenges = new List<int>();

    int carIndex;

    Vector3 carPos;
    Quaternion carRot;

    public int challengeIndex;

    int levelIndex;
    int randomChallengeCount;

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

        // CreateFree must come first, because it sets carIndex, carPos and carRot for
        // CreatePlayerCar.
        CreateFree();
        CreatePlayerCar();
        CreateChallenges();
        CreateMoneys();
    }

    void CreatePlayerCar()
    {
        currentCar = Instantiate(playerCars.cars[carIndex], carPos, carRot);

        currentCar.gameObject.AddComponent<CarCrash>();
    }

    void CreateFree()
    {
        carIndex = SaveManager.instance.OwnedCarIndex;

        RandomCarPos();
    }

    void CreateChallenges()
    {
        GameObject challenges = freeData.challengePos;

        randomChallengeCount = UnityEngine.Random.Range(2, 7);

        GenerateRandomChallenge();

        // Slot indices reach 8, so the container needs at least nine CpPosition children; with
        // none, no challenges are placed.
        if (challenges.GetComponentInChildren<CpPosition>())
        {
            CpPosition[] freePosition = challenges.GetComponentsInChildren<CpPosition>();
            int r = 0;
            for (int i = 0; i < randomChallengeCount; i++)
            {
                int num = randomChallenge[i];
                // The prefab is drawn for each slot, so one challenge type can repeat.
                r = Random.Range(0, freeData.challenges.Length);

                GameObject challenge = Instantiate(freeData.challenges[r], freePosition[num].transform.position, Quaternion.identity, gameObject.transform);
                challenge.name = i.ToString();
                challengeObjects.Add(challenge);
            }
        }

    }

    /// <summary>
    /// Hides every challenge, then records challengeIndex in removedChallenges unless that entry
    /// was destroyed, since a destroyed GameObject compares equal to null.
    /// </summary>
    public void DeactivateChallenges()
    {
        foreach (var item in challengeObjects)
        {
            item.SetActive(false);
        }
        if (challengeObjects[challengeIndex] != null)
        {
            removedChallenges.Add(challengeIndex);
        }
    }

    /// <summary>
    /// Shows every challenge, then re-hides the recorded ones: with removedChallenges {1}, objects
    /// 0 and 2 end active and object 1 inactive.
    /// </summary>
    public void ActivateChallenges()
    {

        foreach (var item in challengeObjects)
        {
            item.SetActive(true);

        }
        if (removedChallenges.Count > 0)
        {
            for (int i = 0; i < removedChallenges.Count; i++)
            {
                challengeObjects[removedChallenges[i]].SetActive(false);
            }
        }
    }

    int FindIndex()
    {
        return challengeObjects.IndexOf(challengeObjects[challengeIndex]);
    }

    /// <summary>
    /// Range(2, 8) gives 2 to 7 pickups, and slot indices reach 20, so at least 21 MoneyPos
    /// children are needed. Pickups are neither parented nor tracked here.
    /// </summary>
    public void CreateMoneys()
    {
        GameObject moneys = freeData.moneyPos;

        GenerateRandomMoney();

        if (moneys.GetComponentInChildren<MoneyPos>())
        {
            MoneyPos[] freePosition = moneys.GetComponentsInChildren<MoneyPos>();
            int randomNumber = Random.Range(2, 8);
            for (int i = 0; i < randomNumber; i++)
            {
                int num = randomMoney[i];

                Instantiate(freeData.money, freePosition[num].transform.position, Quaternion.identity);
            }
        }

    }

    /// <summary>
    /// The chosen level is never instantiated; only its markers' positions are read.
    /// DestroyBarrelChallenge finds the "barrels" container by that name.
    /// </summary>
    public void CreateBarrelChallenge()
    {

        int index = Random.Range(0, freeData.barrelLevels.Length);

        GameObject level = freeData.barrelLevels[index];

        GameObject barrels = new GameObject("barrels");
        barrels.transform.parent = gameObject.transform;

        CarPosition carPosition = level.GetComponentInChildren<CarPosition>();
        Transform pos = carPosition.transform;
        // Runs before LateCarPos moves the car, so it compares the car's current spot with the
        // destination.
        ActivateCity(pos);
        if (level.GetComponentInChildren<LevelCar>())
        {
            LevelCar[] barrelPosition = level.GetComponentsInChildren<LevelCar>();
            foreach (var item in barrelPosition)
            {
                Instantiate(freeData.barrel, item.transform.position, Quaternion.identity, barrels.transform);

            }
            // The count is two fewer than the markers, so 12 markers give 10; it stays unchanged
            // when there are no markers.
            GameManagerFree.instance.totalCount = barrelPosition.Length - 2;
        }
        StartCoroutine(LateCarPos(pos));
    }



    /// <summary>
    /// transform.Find searches only direct children, which is where the container was put.
    /// </summary>
    public void DestroyBarrelChallenge()
    {
        GameObject obj = gameObject.transform.Find("barrels").gameObject;

        if (obj != null)
        {
            Destroy(obj);
        }
    }

    public void CreateBarrelExplodeChallenge()
    {

        int index = Random.Range(0, freeData.barrelExplodeLevels.Length);

        GameObject level = freeData.barrelExplodeLevels[index];

        GameObject barrelExplodes = new GameObject("barrelExplodes");
        barrelExplodes.transform.parent = gameObject.transform;

        CarPosition carPosition = level.GetComponentInChildren<CarPosition>();
        Transform pos = carPosition.transform;
        ActivateCity(pos);
        if (level.GetComponentInChildren<LevelCar>())
        {
            LevelCar[] barrelExplodePosition = level.GetComponentsInChildren<LevelCar>();
            foreach (var item in barrelExplodePosition)
            {
                Instantiate(freeData.barrelExplode, item.transform.position, Quaternion.identity, barrelExplodes.transform);
            }
            GameManagerFree.instance.totalCount = barrelExplodePosition.Length - 2;
        }
        StartCoroutine(LateCarPos(pos));
    }



    public void DestroyBarrelExplodeChallenge()
    {
        GameObject obj = gameObject.transform.Find("barrelExplodes").gameObject;

        if (obj != null)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Green objects are placed only when the level also has LevelCar markers, and only green ones
    /// count toward totalCount: eight green markers give 6.
    /// </summary>
    public void CreateRedGreenChallenge()
    {

        int index = Random.Range(0, freeData.redGreenLevels.Length);

        GameObject level = freeData.redGreenLevels[index];

        GameObject redGreen = new GameObject("redGreen");
        redGreen.transform.parent = gameObject.transform;

        CarPosition carPosition = level.GetComponentInChildren<CarPosition>();
        Transform pos = carPosition.transform;
        ActivateCity(pos);
        if (level.GetComponentInChildren<LevelCar>())
        {
            LevelCar[] redPosition = level.GetComponentsInChildren<LevelCar>();
            CpPosition[] greenPosition = level.GetComponentsInChildren<CpPosition>();
            foreach (var item in redPosition)
            {
                Instantiate(freeData.redObject, item.transform.position, Quaternion.identity, redGreen.transform);
            }

            foreach (var item in greenPosition)
            {
                Instantiate(freeData.greenObject, item.transform.position, Quaternion.identity, redGreen.transform);
            }
            GameManagerFree.instance.totalCount = greenPosition.Length - 2;
        }
        StartCoroutine(LateCarPos(pos));
    }



    public void DestroyRedGreenChallenge()
    {
        GameObject obj = gameObject.transform.Find("redGreen").gameObject;

        if (obj != null)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Waits 0.6 seconds of scaled time, then copies the marker's position and rotation onto the
    /// car.
    /// </summary>
    IEnumerator LateCarPos(Transform trans)
    {
        yield return new WaitForSeconds(0.6f);
        currentCar.gameObject.transform.position = trans.position;
        currentCar.gameObject.transform.rotation = trans.rotation;
    }

    void RandomCarPos()
    {
        int index = Random.Range(0, 3);

        switch (index)
        {
            case 0:
                carPos = new Vector3(364f, 0f, -140f);
                carRot = Quaternion.Euler(0f, 0f, 0f);
                break;
            case 1:
                carPos = new Vector3(367f, 0f, -98f);
                carRot = Quaternion.Euler(0f, -90f, 0f);
                break;
            case 2:
                carPos = new Vector3(286f, 0f, -67f);
                carRot = Quaternion.Euler(0f, -90f, 0f);
                break;

        }
    }

    /// <summary>
    /// Builds a random ordering of 0–8 by redrawing any value already present. It expects an empty
    /// list, because once all nine values are present no draw can pass.
    /// </summary>
    public void GenerateRandomChallenge()
    {
        for (int i = 0; i < 9; i++)
        {
            int num = UnityEngine.Random.Range(0, 9);
            while (randomChallenge.Contains(num))
                num = UnityEngine.Random.Range(0, 9);
            randomChallenge.Add(num);
        }

    }

    /// <summary>
    /// Uses the same scheme over 0–20; the last entry has a 1-in-21 chance per draw.
    /// </summary>
    void GenerateRandomMoney()
    {
        for (int i = 0; i < 21; i++)
        {
            int num = UnityEngine.Random.Range(0, 21);
            while (randomMoney.Contains(num))
                num = UnityEngine.Random.Range(0, 21);
            randomMoney.Add(num);
        }

    }

    /// <summary>
    /// Activates TriggerCity's city object when the destination is above z = -200 and the car is
    /// below it, or its airport object in the reverse case; nothing changes when both are on the
    /// same side. Example: a destination at z -150 with the car at z -300 activates city.
    /// </summary>
    void ActivateCity(Transform p)
    {
        if (p.position.z > -200f && currentCar.transform.position.z < -200f)
        {
            FindObjectOfType<TriggerCity>().city.SetActive(true);
        }
        else if (p.position.z < -200f && currentCar.transform.position.z > -200f)
        {
            FindObjectOfType<TriggerCity>().airport.SetActive(true);
        }
    }
}
