/*
 * Keeps the player's progress and per-car part unlock flags in one instance that survives scene
 * loads, and loads both from encoded save files when it wakes. Money, owned car, unlock counters
 * and the ad flag live in private fields behind properties, and SaveGameData writes them to one
 * file. Part flags live in the carDatas asset, and SaveCars writes them to another file. Load
 * copies a saved car asset into carDatas slot by slot through SetCarFeatures, so the asset stays
 * the live copy that the lock queries and lock icon updates read.
 */
using UnityEngine;
using BayatGames.SaveGameFree;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, and other scripts reach the saved state through it.
    /// </summary>
    public static SaveManager instance = null;

    public CarDatas carDatas;
    /// <summary>
    /// Holds a loaded copy of the saved car data that SetCarFeatures reads from when filling
    /// carDatas.
    /// </summary>
    CarDatas cd;
    GameData gd;

    /// <summary>
    /// Setting money also refreshes the money label. The new value is shown with thousands
    /// separators ("{0:n0}" turns 12500 into "12,500" in an English culture). A down animation
    /// plays if the value dropped, an up animation if it rose, and none if it is unchanged. The UI
    /// step is skipped when UIManager or its label is absent, but the value still changes.
    /// </summary>
    public int PlayerMoney
    {
        get { return playerMoney; }
        set
        {
            int temp = playerMoney;
            playerMoney = value;

            if (UIManager.instance != null && UIManager.instance.moneyText != null)
            {
                UIManager.instance.moneyText.text = string.Format("{0:n0}", playerMoney);
                if (playerMoney < temp)
                    Utilities.MoneyTextAnimDown(UIManager.instance.moneyText);
                else if (playerMoney > temp)
                    Utilities.MoneyTextAnimUp(UIManager.instance.moneyText);
            }
        }
    }
    [HideInInspector]
    public int selectedLevel;
    [HideInInspector]
    public bool isRemovedAds;
    private int playerMoney;

    public int OwnedCarIndex
    {
        get { return ownedCarIndex; }
        set { ownedCarIndex = value; }
    }
    int ownedCarIndex;

    public int UnlockedParking
    {
        get { return unlockedParking; }
        set { unlockedParking = value; }
    }
    int unlockedParking;

    public int UnlockedCheckpoint
    {
        get { return unlockedCheckpoint; }
        set { unlockedCheckpoint = value; }
    }
    int unlockedCheckpoint;

    public int UnlockedNight
    {
        get { return unlockedNight; }
        set { unlockedNight = value; }
    }
    /// <summary>
    /// Night and traffic counters start at 1, and Load raises any saved value below 1 to 1.
    /// </summary>
    int unlockedNight = 1;

    public int UnlockedTraffic
    {
        get { return unlockedTraffic; }
        set { unlockedTraffic = value; }
    }
    int unlockedTraffic = 1;

    void Awake()
    {
        // A second instance, for example one in a reloaded scene, destroys itself and returns
        // before Load, so the existing state is not overwritten from disk.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        Load();
    }

    public void SaveCars()
    {
        // Encoding is switched on with the shared password before saving, and Load reads with the
        // same password.
        SaveGame.Encode = true;
        SaveGame.EncodePassword = Constants.ENCODE_PASSWORD;
        SaveGame.Save<CarDatas>(Constants.CAR_DATA_FILE, carDatas);
    }

    public void SaveGameData()
    {
        gd = new GameData();
        // The cast to byte means only indices 0 to 255 round-trip, so 256 would be saved as 0.
        gd.ownedCarIndex = (byte)ownedCarIndex;
        gd.playerMoney = playerMoney;
        gd.unlockedParking = unlockedParking;
        gd.unlockedCheckpoint = unlockedCheckpoint;
        gd.unlockedNight = unlockedNight;
        gd.unlockedTraffic = unlockedTraffic;
        gd.isRemovedAds = isRemovedAds;
        SaveGame.Save<GameData>(Constants.GAME_DATA_FILE, gd);
    }

    /// <summary>
    /// Fills every progress field either from the save file or with first-run defaults. If a car
    /// file exists, it then merges the saved car unlocks into carDatas. With no car file, carDatas
    /// keeps its asset values.
    /// </summary>
    public void Load()
    {
        SaveGame.Encode = true;
        SaveGame.EncodePassword = Constants.ENCODE_PASSWORD;

        if (SaveGame.Exists(Constants.GAME_DATA_FILE))
        {
            gd = SaveGame.Load(Constants.GAME_DATA_FILE, new GameData(), Constants.ENCODE_PASSWORD);
            ownedCarIndex = gd.ownedCarIndex;
            playerMoney = gd.playerMoney;
            unlockedParking = gd.unlockedParking;
            unlockedCheckpoint = gd.unlockedCheckpoint;
            unlockedNight = gd.unlockedNight;
            unlockedTraffic = gd.unlockedTraffic;
            isRemovedAds = gd.isRemovedAds;

            // A saved 0 or negative value becomes 1, so these two counters never drop below 1
            // after loading.
            if (unlockedNight < 1)
                unlockedNight = 1;

            if(unlockedTraffic < 1)
                unlockedTraffic = 1;

        }
        else
        {
            // First-run defaults are car index 0, zero money and every unlock counter at 1.
            ownedCarIndex = 0;
            playerMoney = 0;
            unlockedParking = 1;
            unlockedCheckpoint = 1;
            unlockedNight = 1;
            unlockedTraffic = 1;
        }

        if (SaveGame.Exists(Constants.CAR_DATA_FILE))
        {
            cd = SaveGame.Load(Constants.CAR_DATA_FILE, ScriptableObject.CreateInstance<CarDatas>(), Constants.ENCODE_PASSWORD);
            // Slots 0 to 3 are always copied, and slots 4 and 5 only when the saved array is long
            // enough. A save with 4 slots leaves slots 4 and 5 at their asset values.
            SetCarFeatures(0);
            SetCarFeatures(1);
            SetCarFeatures(2);
            SetCarFeatures(3);
            if(cd.carDataSlots.Length > 4)
                SetCarFeatures(4);
            if(cd.carDataSlots.Length > 5)
                SetCarFeatures(5);
            
            
        }
    }

    /// <summary>
    /// Copies one slot from the saved data cd into carDatas. A locked car gets only its lock flag,
    /// and its chosen indices, camber, suspension and part flags keep the asset's values. Index i
    /// must exist in both slot arrays.
    /// </summary>
    void SetCarFeatures(int i)
    {
        carDatas.carDataSlots[i].isCarUnlocked = cd.carDataSlots[i].isCarUnlocked;
        if (!cd.carDataSlots[i].isCarUnlocked)
            return;

        carDatas.carDataSlots[i].wheelIndex = cd.carDataSlots[i].wheelIndex;
        carDatas.carDataSlots[i].spoilerIndex = cd.carDataSlots[i].spoilerIndex;
        carDatas.carDataSlots[i].carColorIndex = cd.carDataSlots[i].carColorIndex;
        carDatas.carDataSlots[i].stickerIndex = cd.carDataSlots[i].stickerIndex;
        carDatas.carDataSlots[i].windowIndex = cd.carDataSlots[i].windowIndex;
        carDatas.carDataSlots[i].camber = cd.carDataSlots[i].camber;
        carDatas.carDataSlots[i].suspensionFront = cd.carDataSlots[i].suspensionFront;
        carDatas.carDataSlots[i].suspensionBack = cd.carDataSlots[i].suspensionBack;
        carDatas.carDataSlots[i].scoopIndex = cd.carDataSlots[i].scoopIndex;

        // A saved wheel array longer than 10 gets 13 entries copied, otherwise 10. A length of 13
        // copies indices 0 to 12, and a length of 10 copies 0 to 9. Both arrays need at least that
        // many entries.
        if (cd.carDataSlots[i].wheels.Length > 10)
        {
            for (int j = 0; j < 13; j++)
            {
                carDatas.carDataSlots[i].wheels[j] = cd.carDataSlots[i].wheels[j];
            }
        }
        else
        {
            for (int j = 0; j < 10; j++)
            {
                carDatas.carDataSlots[i].wheels[j] = cd.carDataSlots[i].wheels[j];
            }
        }

        for (int j = 0; j < 10; j ++)
        {
            carDatas.carDataSlots[i].spoilers[j] = cd.carDataSlots[i].spoilers[j];
            carDatas.carDataSlots[i].carColor[j] = cd.carDataSlots[i].carColor[j];
            carDatas.carDataSlots[i].stickers[j] = cd.carDataSlots[i].stickers[j];
            carDatas.carDataSlots[i].windows[j] = cd.carDataSlots[i].windows[j];
            // Scoop flags are copied only when the save has a scoop array, otherwise carDatas
            // keeps its own.
            if(cd.carDataSlots[i].scoops != null)
                carDatas.carDataSlots[i].scoops[j] = cd.carDataSlots[i].scoops[j];
        }
    }

    /// <summary>
    /// Each getter returns a part's flag for a car straight from carDatas, where true means
    /// unlocked, as the lock icons below show. Indices outside the arrays throw.
    /// </summary>
    public bool GetWheelLockState(int carIndex, int partIndex)
    {
        return carDatas.carDataSlots[carIndex].wheels[partIndex];
    }

    public bool GetSpoilerLockState(int carIndex, int partIndex)
    {
        return carDatas.carDataSlots[carIndex].spoilers[partIndex];
    }

    public bool GetCarColorLockState(int carIndex, int partIndex)
    {
        return carDatas.carDataSlots[carIndex].carColor[partIndex];
    }

    public bool GetStickerLockState(int carIndex, int partIndex)
    {
        return carDatas.carDataSlots[carIndex].stickers[partIndex];
    }

    public bool GetWindowLockState(int carIndex, int partIndex)
    {
        return carDatas.carDataSlots[carIndex].windows[partIndex];
    }

    public bool GetScoopLockState(int carIndex, int partIndex)
    {
        return carDatas.carDataSlots[carIndex].scoops[partIndex];
    }

    /// <summary>
    /// Lock icon i mirrors part i+1 and is shown when that part's flag is false, so part 0 has no
    /// icon. Wheels use 12 icons for parts 1 to 12.
    /// </summary>
    public void UpdateWheelLocks(int carIndex)
    {
        for (int i = 0; i < 12; i++)
            UIManager.instance.locksWheel[i].SetActive(!carDatas.carDataSlots[carIndex].wheels[i+1]);
    }

    /// <summary>
    /// The other part types use 9 icons each, for parts 1 to 9.
    /// </summary>
    public void UpdateSpoilerLocks(int carIndex)
    {
        for (int i = 0; i < 9; i++)
            UIManager.instance.locksSpoiler[i].SetActive(!carDatas.carDataSlots[carIndex].spoilers[i + 1]);
    }

    public void UpdateStickerLocks(int carIndex)
    {
        for (int i = 0; i < 9; i++)
            UIManager.instance.locksSticker[i].SetActive(!carDatas.carDataSlots[carIndex].stickers[i + 1]);
    }

    public void UpdateCarColorLocks(int carIndex)
    {
        for (int i = 0; i < 9; i++)
            UIManager.instance.locksCarColor[i].SetActive(!carDatas.carDataSlots[carIndex].carColor[i + 1]);
    }

    public void UpdateWindowLocks(int carIndex)
    {
        for (int i = 0; i < 9; i++)
            UIManager.instance.locksWindow[i].SetActive(!carDatas.carDataSlots[carIndex].windows[i + 1]);
    }

    public void UpdateScoopLocks(int carIndex)
    {
        for (int i = 0; i < 9; i++)
            UIManager.instance.locksScoop[i].SetActive(!carDatas.carDataSlots[carIndex].scoops[i + 1]);
    }
}
