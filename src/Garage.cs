/*
 * Runs the garage screen: one car from cars is shown at a time, and InitGarage creates a single
 * set of wheel, spoiler and scoop instances that is moved between cars by reparenting. Button
 * handlers call a private Handle method to preview a part. When the part is unlocked, the handler
 * stores its index in the car's SaveManager slot; otherwise it remembers the part's price and
 * index for BuyGarageObject. Each Handle method that changes a part also records its kind in
 * garageObjects, which BuyGarageObject passes to Utilities.BuySomething. Start must run InitGarage
 * before SetCurrentCarOnly, because every Handle method indexes the arrays InitGarage fills.
 */
using UnityEngine;
using BRIDAVEX;
using TMPro;

/// <summary>
/// Part kinds passed to Utilities.BuySomething; the Handle methods in Garage set WHEEL, SPOILER,
/// STICKER, CAR_COLOR, WINDOW_COLOR, SCOOP, SUSPENSION and CAMBER, and none sets CAR, COVERING or
/// PLATE.
/// </summary>
public enum GarageObjects { CAR, WHEEL, SPOILER, COVERING, STICKER, CAR_COLOR, WINDOW_COLOR, SCOOP, SUSPENSION, CAMBER, PLATE };

public class Garage : MonoBehaviour
{
    public static Garage instance;
    [Header("Header Objects")]
    public WheelData wheelData;
    public CoveringData coveringData;
    public StickerData stickerData;
    public SpoilerData spoilerData;
    public ColorData carColorData;
    public ColorData windowColorData;
    public ScoopData scoopData;
    public Prices priceData;
    [Header("Cars")]
    public GameObject[] cars;           //Each GaragePos holds one car. They are assigned at Inspector.
    public GameObject currentCar;       //Currently activated car.

    [Header("Wheel Instantiate Positions")]
    public GameObject[] wheelTransforms;        // Wheel spawn slots.
    /// <summary>
    /// Index into the four wheel arrays of the set currently mounted; HandleWheels parks this set
    /// before switching.
    /// </summary>
    private int wheelIndex;                     // Wheel list index number.

    [Header("Spoiler Instantiate Position")]
    public GameObject spoilerTransform;         // Spoiler spawn slot.
    private int spoilerIndex;                   //Spoiler list index number.

    [Header("Sticker Selection")]
    private int stickerIndex;

    // CarColors
    private int carColorIndex;

    // Window colors
    private int windowIndex;

    // Scoop
    public GameObject scoopTransform;
    /// <summary>
    /// Index of the mounted scoop; scoopTransform above is the parent for scoops that are not
    /// mounted.
    /// </summary>
    private int scoopIndex;



    /// <summary>
    /// //Arrays.
    /// </summary>
    private GameObject[] wheelsFR;      //Front right wheels for each car.
    /// <summary>
    /// Each of the four wheel arrays holds one instance per wheelData entry, and all cars share
    /// them: the selected one is reparented to whichever car is shown.
    /// </summary>
    private GameObject[] wheelsFL;      //Front left wheels for each car.
    private GameObject[] wheelsRR;      //Rear right wheels for each car.
    private GameObject[] wheelsRL;      //Rear left wheels for each car.
    private GameObject[] spoilers;      //Spoiler list for each car.
    private GameObject[] scoops;
    private MenuCar[] menuCars;         //Current cars MenuCar.cs component.

    /// <summary>
    /// Kind of part set by the most recent Handle call; BuyGarageObject buys this kind, so it
    /// matches the previewed part only if no other Handle ran since.
    /// </summary>
    private GarageObjects garageObjects;    

    [HideInInspector]
    public int carIndex;
    /// <summary>
    /// Price and index of the locked part last previewed by a Select method, read by
    /// BuyGarageObject.
    /// </summary>
    private int currentPartPrice;
    private int currentPartIndex;

    /// <summary>
    /// Keeps the first Garage as instance; any later one destroys its own GameObject.
    /// </summary>
    private void Awake() 
    {
        if (instance == null) 
        {
            instance = this;
        } else 
        {
            Destroy(gameObject);
        }
    }

    #region Functions That Called At Start
    private void Start() 
    {
        // Starts on the car saved as owned; InitGarage needs carIndex to load sliders, plate and
        // window text for it.
        carIndex = SaveManager.instance.OwnedCarIndex;
        cars[carIndex].SetActive(true);

        InitGarage();
        SetCurrentCarOnly();
    }
    #endregion

    #region Functions That Called by Buttons
    // Car selection functions
    public void NextCar() 
    {
        cars[carIndex].SetActive(false);
        carIndex += 1;
        // Wraps past the last car to the first, e.g. with 6 cars index 5 becomes 0.
        if (carIndex >= cars.Length)
            carIndex = 0;
        
        cars[carIndex].SetActive(true);
        currentCar = cars[carIndex];

        // Remounts the shared parts on the new car and shows either the garage menu or the buy
        // panel.
        SetCurrentCar();

        SoundManager.instance.PlayButtonSound();
    }

    public void PreviousCar() 
    {
        cars[carIndex].SetActive(false);
        carIndex -= 1;
        // Wraps below the first car to the last, e.g. with 6 cars index 0 becomes 5.
        if (carIndex <= -1)
            carIndex = cars.Length-1;

        cars[carIndex].SetActive(true);
        currentCar = cars[carIndex];

        SetCurrentCar();

        SoundManager.instance.PlayButtonSound();
    }

    public void BuyCar() 
    {
        // carPrices is offset by one from carIndex, so car 3 costs carPrices[2]; SetCurrentCar
        // uses the same offset to show the price.
        if (SaveManager.instance.PlayerMoney >= priceData.carPrices[carIndex - 1]) 
        {
            UIManager.instance.garageMain.SetActive(true);
            UIManager.instance.buyCar.SetActive(false);

            // Unlocks the car, charges it and makes it the owned car, then writes both car data
            // and game data.
            SaveManager.instance.carDatas.carDataSlots[carIndex].isCarUnlocked = true;
            SaveManager.instance.PlayerMoney -= priceData.carPrices[carIndex - 1];
            SaveManager.instance.OwnedCarIndex = carIndex;
            SaveManager.instance.SaveCars();
            SaveManager.instance.SaveGameData();
            SoundManager.instance.PlayPurchaseSound();
        }
        else {
            // Not enough money: shows the notice and sets the menu ids, with oldMenu fixed at 3
            // instead of taken from currentMenu as in BuyGarageObject.
            Utilities.ScaleUp(UIManager.instance.notEnough);
            Utilities.FadeInImage(UIManager.instance.whiteBack_1);

            MainMenu.instance.currentMenu = 13;
            MainMenu.instance.oldMenu = 3;
        }

        SoundManager.instance.PlayButtonSound();
    }

    public void BuyGarageObject() 
    {
        if (SaveManager.instance.PlayerMoney >= currentPartPrice) 
        {
            // The purchase uses garageObjects, currentPartPrice and currentPartIndex left by the
            // last Select and Handle calls.
            Utilities.BuySomething(garageObjects, carIndex, currentPartPrice, currentPartIndex);
        }
        else 
        {
            Utilities.ScaleUp(UIManager.instance.notEnough);
            Utilities.FadeInImage(UIManager.instance.whiteBack_1);

            // Saves the menu it came from as oldMenu before switching to 14.
            MainMenu.instance.oldMenu = MainMenu.instance.currentMenu;
            MainMenu.instance.currentMenu = 14;
        }

        SoundManager.instance.PlayButtonSound();
    }

    // Wheel, spoiler etc selection functions.
    public void SelectWheel(int i) 
    {
        // The wheel is mounted for preview before the lock check, so a locked wheel is shown even
        // though it is not bought.
        HandleWheels(i);

        if (SaveManager.instance.GetWheelLockState(carIndex, i)) 
        {
            // Unlocked: the choice goes into the car's save slot and the buy button is hidden.
            SaveManager.instance.carDatas.carDataSlots[carIndex].wheelIndex = wheelIndex;
            UIManager.instance.buy.SetActive(false);
        }
        else {
            // Locked: remembers price and index for BuyGarageObject and shows the price with group
            // separators, e.g. 12500 as 12,500 in an English culture.
            currentPartPrice = priceData.wheels[i];
            currentPartIndex = i;
            UIManager.instance.buy.SetActive(true);
            UIManager.instance.buyText.text = string.Format("{0:n0}", currentPartPrice);
        }

        SoundManager.instance.PlayButtonSound();
    }
    /// <summary>
    /// Same preview-then-lock-check pattern as SelectWheel, with prices from priceData.spoilers.
    /// </summary>
    public void SelectSpoiler(int i) 
    {
        HandleSpoilers(i);

        if (SaveManager.instance.GetSpoilerLockState(carIndex, i)) 
        {
            SaveManager.instance.carDatas.carDataSlots[carIndex].spoilerIndex = spoilerIndex;
            UIManager.instance.buy.SetActive(false);
        }
        else {
            currentPartPrice = priceData.spoilers[i];
            currentPartIndex = i;
            UIManager.instance.buy.SetActive(true);
            UIManager.instance.buyText.text = string.Format("{0:n0}", currentPartPrice);
        }

        SoundManager.instance.PlayButtonSound();
    }
    /// <summary>
    /// Same pattern; index 0 hides the sticker (see HandleSticker), while the price is still read
    /// at priceData.stickers[i].
    /// </summary>
    public void SelectSticker(int i) 
    {
        HandleSticker(i);

        if (SaveManager.instance.GetStickerLockState(carIndex, i))
        {
            SaveManager.instance.carDatas.carDataSlots[carIndex].stickerIndex = stickerIndex;
            UIManager.instance.buy.SetActive(false);
        }
        else
        {
            currentPartPrice = priceData.stickers[i];
            currentPartIndex = i;
            UIManager.instance.buy.SetActive(true);
            UIManager.instance.buyText.text = string.Format("{0:n0}", currentPartPrice);
        }

        SoundManager.instance.PlayButtonSound();
    }
    /// <summary>
    /// Same pattern for body colour, priced from priceData.carColors.
    /// </summary>
    public void SelectCarColor(int i) 
    {
        HandleCarColor(i);

        if (SaveManager.instance.GetCarColorLockState(carIndex, i)) 
        {
            SaveManager.instance.carDatas.carDataSlots[carIndex].carColorIndex = carColorIndex;
            UIManager.instance.buy.SetActive(false);
        }
        else {
            currentPartPrice = priceData.carColors[i];
            currentPartIndex = i;
            UIManager.instance.buy.SetActive(true);
            UIManager.instance.buyText.text = string.Format("{0:n0}", currentPartPrice);
        }
        
        SoundManager.instance.PlayButtonSound();
    }
    /// <summary>
    /// Same pattern for window colour, priced from priceData.windows.
    /// </summary>
    public void SelectWindowColor(int i)
    {
        HandleWindowColor(i);

        if (SaveManager.instance.GetWindowLockState(carIndex, i))
        {
            SaveManager.instance.carDatas.carDataSlots[carIndex].windowIndex = windowIndex;
            UIManager.instance.buy.SetActive(false);
        }
        else
        {
            currentPartPrice = priceData.windows[i];
            currentPartIndex = i;
            UIManager.instance.buy.SetActive(true);
            UIManager.instance.buyText.text = string.Format("{0:n0}", currentPartPrice);
        }

        SoundManager.instance.PlayButtonSound();
    }

    /// <summary>
    /// The slider handlers take no argument: each Handle method reads its slider directly and
    /// writes the value to the car's save slot.
    /// </summary>
    public void SetFrontSuspension() 
    {
        HandleSuspensionFront();
    }
    public void SetBackSuspension() 
    {
        HandleSuspensionBack();
    }

    public void SetCamber() 
    {
        HandleCamber();
    }

    /// <summary>
    /// Plate and window text are stored in PlayerPrefs per car, not in carDataSlots.
    /// </summary>
    public void SetPlate() 
    {
        HandlePlate();
    }

    public void SetWindowText() 
    {
        HandleWindowText();
    }

    /// <summary>
    /// Same pattern for scoops, priced from priceData.scoops.
    /// </summary>
    public void SelectScoop(int i) 
    {
        HandleScoop(i);

        if (SaveManager.instance.GetScoopLockState(carIndex, i)) 
        {
            SaveManager.instance.carDatas.carDataSlots[carIndex].scoopIndex = scoopIndex;
            UIManager.instance.buy.SetActive(false);
        }
        else {
            currentPartPrice = priceData.scoops[i];
            currentPartIndex = i;
            UIManager.instance.buy.SetActive(true);
            UIManager.instance.buyText.text = string.Format("{0:n0}", currentPartPrice);
        }


        SoundManager.instance.PlayButtonSound();
    }

    #endregion

    /// <summary>
    /// Switches back to the saved owned car when browsing left a different car showing; does
    /// nothing if they already match.
    /// </summary>
    public void UpdateCurrentCarAtMenu() 
    {
        if (carIndex != SaveManager.instance.OwnedCarIndex) 
        {
            cars[carIndex].SetActive(false);
            cars[SaveManager.instance.OwnedCarIndex].SetActive(true);
            carIndex = SaveManager.instance.OwnedCarIndex;

            SetCurrentCarOnly();
        }
    }
    #region Functions that changes parts of cars

    public void SetCurrentCar() 
    {
        // Remounts parts first so the preview matches the new car before the panels change.
        SetCurrentCarOnly();
        // A part offer made on the car left behind no longer applies.
        UIManager.instance.buy.SetActive(false);

        // Moving onto an unlocked car makes it the owned car immediately.
        if (SaveManager.instance.carDatas.carDataSlots[carIndex].isCarUnlocked)
        {
            UIManager.instance.buyCar.SetActive(false);
            UIManager.instance.garageMain.SetActive(true);
            SaveManager.instance.OwnedCarIndex = carIndex;
        }
        else
        {
            UIManager.instance.buyCar.SetActive(true);
            UIManager.instance.garageMain.SetActive(false);
            // Locked car: hides the garage menu and shows the buy panel priced at
            // carPrices[carIndex - 1].
            UIManager.instance.buyCarText.text = string.Format("{0:n0}", priceData.carPrices[carIndex - 1]);
        }
    }

    /// <summary>
    /// Applies the car's saved slot to the shared part instances and the sliders, without touching
    /// the buy panels.
    /// </summary>
    public void SetCurrentCarOnly() 
    {
        //Set car parts.
        HandleWheels(SaveManager.instance.carDatas.carDataSlots[carIndex].wheelIndex);
        HandleSpoilers(SaveManager.instance.carDatas.carDataSlots[carIndex].spoilerIndex);
        HandleCarColor(SaveManager.instance.carDatas.carDataSlots[carIndex].carColorIndex);
        HandleSticker(SaveManager.instance.carDatas.carDataSlots[carIndex].stickerIndex);
        HandleWindowColor(SaveManager.instance.carDatas.carDataSlots[carIndex].windowIndex);
        HandleScoop(SaveManager.instance.carDatas.carDataSlots[carIndex].scoopIndex);

        //Set car suspension and camber.
        UIManager.instance.suspensionFrontSlider.value = SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionFront;
        UIManager.instance.suspensionBackSlider.value = SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionBack;
        UIManager.instance.camberSlider.value = SaveManager.instance.carDatas.carDataSlots[carIndex].camber;

        // The sliders are set first because HandleCamber and the suspension handlers read the
        // slider values, not the save slot; they then write those values back to the slot.
        HandleCamber();
        HandleSuspensionFront();
        HandleSuspensionBack();

        //Car shadow
        if (carIndex == 5)
            MainMenu.instance.carShadow.transform.localScale = new Vector3(2.1f, 4.0f, 1);
        else
            MainMenu.instance.carShadow.transform.localScale = new Vector3(2.1f, 4.2f, 1);
    }
    #endregion

    #region Initializations
    /// <summary>
    /// Builds the shared part instances once: for each part model it creates one copy per slot and
    /// parks it inactive. It also resets every current index to 0, so the first Handle calls start
    /// from valid entries.
    /// </summary>
    private void InitGarage() 
    {
        //Init arrays.
        wheelsFR = new GameObject[wheelData.wheels.Length];
        wheelsFL = new GameObject[wheelData.wheels.Length];
        wheelsRL = new GameObject[wheelData.wheels.Length];
        wheelsRR = new GameObject[wheelData.wheels.Length];
        spoilers = new GameObject[spoilerData.spoilers.Length];
        scoops = new GameObject[scoopData.scoops.Length];

        //Init vars.
        wheelIndex = 0;
        spoilerIndex = 0;
        stickerIndex = 0;
        carColorIndex = 0;
        windowIndex = 0;
        scoopIndex = 0;

        // Caches each car's MenuCar; the Handle methods reach a car's mount points and materials
        // through it by carIndex.
        menuCars = new MenuCar[cars.Length]; // Car array init.
        for (int i = 0; i < cars.Length; i++) 
        {
            menuCars[i] = cars[i].GetComponent<MenuCar>();
        }

        //Spawn parts on cars and deactivate.
        for (int i = 0; i < wheelData.wheels.Length; i++) 
        {
            //Wheels
            wheelsFR[i] = Utilities.CreateWheels(i, wheelData, wheelTransforms[0]);
            wheelsFL[i] = Utilities.CreateWheels(i, wheelData, wheelTransforms[1]);
            wheelsRR[i] = Utilities.CreateWheels(i, wheelData, wheelTransforms[2]);
            wheelsRL[i] = Utilities.CreateWheels(i, wheelData, wheelTransforms[3]);

            // Parts start inactive; only the Handle methods activate the selected one.
            wheelsFR[i].SetActive(false);
            wheelsFL[i].SetActive(false);
            wheelsRR[i].SetActive(false);
            wheelsRL[i].SetActive(false);
        }

        for (int i = 0; i < spoilerData.spoilers.Length; i++) 
        {
            //Spoiler
            spoilers[i] = Utilities.CreateSpoilers(i, spoilerData, spoilerTransform);
            spoilers[i].SetActive(false);
        }

        for (int i = 0; i < scoopData.scoops.Length; i++) 
        {
            scoops[i] = Utilities.CreateScoops(i, scoopData, scoopTransform);
            scoops[i].SetActive(false);
        }

        //These are redundant
        UIManager.instance.suspensionFrontSlider.value = SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionFront;
        UIManager.instance.suspensionBackSlider.value = SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionBack;
        UIManager.instance.camberSlider.value = SaveManager.instance.carDatas.carDataSlots[carIndex].camber;


        SaveManager.instance.PlayerMoney = SaveManager.instance.PlayerMoney; //For updating UI

        //Plate
        if (PlayerPrefs.HasKey("plate" + carIndex)) 
        {
            // Keys are per car, e.g. plate2 for car 2; only the starting car's plate and window
            // text are loaded here.
            menuCars[carIndex].plateText.text = PlayerPrefs.GetString("plate" + carIndex);
        }
       
        //Window Text
        if (PlayerPrefs.HasKey("windowText" + carIndex))
        {
            menuCars[carIndex].windowText.text = PlayerPrefs.GetString("windowText" + carIndex);
        }
    }
    #endregion

    #region Handle Car Parts

    /// <summary>
    /// Parks the wheel set at the old index back under the four slots, then mounts the new index on
    /// the current car's four wheel points at zero local position. Because parking happens before
    /// the index changes, calling it with the same index just remounts that set on the current car.
    /// </summary>
    private void HandleWheels(int newIndex) 
    {
        //Deactivate current wheel
        wheelsFR[wheelIndex].SetActive(false);
        wheelsFL[wheelIndex].SetActive(false);
        wheelsRR[wheelIndex].SetActive(false);
        wheelsRL[wheelIndex].SetActive(false);
        //Set to default position.
        wheelsFR[wheelIndex].transform.parent = wheelTransforms[0].transform; 
        wheelsFL[wheelIndex].transform.parent = wheelTransforms[1].transform;
        wheelsRR[wheelIndex].transform.parent = wheelTransforms[2].transform;
        wheelsRL[wheelIndex].transform.parent = wheelTransforms[3].transform;

        wheelIndex = newIndex;
        //Set parent as current cars mesh.
        wheelsFR[wheelIndex].transform.parent = menuCars[carIndex].FR.transform;
        wheelsFL[wheelIndex].transform.parent = menuCars[carIndex].FL.transform;
        wheelsRR[wheelIndex].transform.parent = menuCars[carIndex].RR.transform;
        wheelsRL[wheelIndex].transform.parent = menuCars[carIndex].RL.transform;
        //Do position and rotation reset.
        wheelsFR[wheelIndex].transform.localPosition = Vector3.zero;
        wheelsFL[wheelIndex].transform.localPosition = Vector3.zero;
        wheelsRR[wheelIndex].transform.localPosition = Vector3.zero;
        wheelsRL[wheelIndex].transform.localPosition = Vector3.zero;


        wheelsFR[wheelIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);//Unity sometimes messes with the rotation, this is a workaround
        // The left wheels get a 180 degree turn about Y and the right wheels none.
        wheelsFL[wheelIndex].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        wheelsRR[wheelIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);
        wheelsRL[wheelIndex].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));

        //Set wheel active.
        wheelsFR[wheelIndex].SetActive(true);
        wheelsFL[wheelIndex].SetActive(true);
        wheelsRR[wheelIndex].SetActive(true);
        wheelsRL[wheelIndex].SetActive(true);

        // Records the part kind for BuyGarageObject, as the other part Handle methods do.
        garageObjects = GarageObjects.WHEEL;
    }

    /// <summary>
    /// Same park-then-mount scheme as HandleWheels, for the single spoiler mount.
    /// </summary>
    private void HandleSpoilers(int newIndex) 
    {
        //Deactivate current spoiler.
        spoilers[spoilerIndex].SetActive(false);
        spoilers[spoilerIndex].transform.parent = spoilerTransform.transform;

        spoilerIndex = newIndex;

        //Set new spoiler.
        spoilers[spoilerIndex].transform.parent = menuCars[carIndex].spoiler.transform;
        spoilers[spoilerIndex].transform.localPosition = Vector3.zero;
        spoilers[spoilerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);

        spoilers[spoilerIndex].SetActive(true);

        garageObjects = GarageObjects.SPOILER;
    }

    private void HandleSticker(int newIndex)
    {
        // Index 0 means no sticker and hides the sticker object; other indexes are shifted down by
        // one into stickerData.stickers, e.g. 3 shows stickers[2].
        if (newIndex == 0)
        {
            menuCars[carIndex].sticker.SetActive(false);
        }
        else
        {
            menuCars[carIndex].sticker.SetActive(true);
            menuCars[carIndex].sticker.GetComponent<Renderer>().material.mainTexture = stickerData.stickers[newIndex-1];
        }

        stickerIndex = newIndex;

        garageObjects = GarageObjects.STICKER;
    }

    private void HandleCarColor(int newIndex) 
    {
        // Sets the body colour and resets metallic to 0.2 and glossiness to 0.8 on every call.
        menuCars[carIndex].carBodyMat.color = carColorData.colors[newIndex];
        menuCars[carIndex].carBodyMat.SetFloat("_Metallic", 0.2f);
        menuCars[carIndex].carBodyMat.SetFloat("_Glossiness", 0.8f);
        carColorIndex = newIndex;

        garageObjects = GarageObjects.CAR_COLOR;
    }

    private void HandleWindowColor(int newIndex)
    {
        menuCars[carIndex].windowMat.color = windowColorData.colors[newIndex];

        windowIndex = newIndex;

        garageObjects = GarageObjects.WINDOW_COLOR;
    }

    private void HandleCamber()
    {
        // Keeps the X and Y angles read from wc[0] and wc[1] and replaces Z with the slider value:
        // wc[0] and wc[2] get +value, wc[1] and wc[3] get -value. For a slider at 3, Z becomes 3
        // and -3 degrees, and the saved camber is 3.
        Vector3 frontCambers = menuCars[carIndex].wc[0].transform.rotation.eulerAngles;
        frontCambers.z = UIManager.instance.camberSlider.value;

        Vector3 backCambers = menuCars[carIndex].wc[1].transform.rotation.eulerAngles;
        backCambers.z = -UIManager.instance.camberSlider.value;

        menuCars[carIndex].wc[0].transform.rotation = Quaternion.Euler(frontCambers);
        menuCars[carIndex].wc[1].transform.rotation = Quaternion.Euler(backCambers);
        menuCars[carIndex].wc[2].transform.rotation = Quaternion.Euler(frontCambers);
        menuCars[carIndex].wc[3].transform.rotation = Quaternion.Euler(backCambers);

        SaveManager.instance.carDatas.carDataSlots[carIndex].camber = frontCambers.z;

        garageObjects = GarageObjects.CAMBER;
    }

    private void HandleSuspensionFront()
    {
        // The front value goes to wc[0] and wc[1]; HandleSuspensionBack sets wc[2] and wc[3].
        menuCars[carIndex].wc[0].suspensionDistance = UIManager.instance.suspensionFrontSlider.value;
        menuCars[carIndex].wc[1].suspensionDistance = UIManager.instance.suspensionFrontSlider.value;
        SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionFront = UIManager.instance.suspensionFrontSlider.value;

        garageObjects = GarageObjects.SUSPENSION;
    }

    private void HandleSuspensionBack()
    {
        menuCars[carIndex].wc[2].suspensionDistance = UIManager.instance.suspensionBackSlider.value;
        menuCars[carIndex].wc[3].suspensionDistance = UIManager.instance.suspensionBackSlider.value;
        SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionBack = UIManager.instance.suspensionBackSlider.value;

        garageObjects = GarageObjects.SUSPENSION;
    }

    /// <summary>
    /// Shows the typed plate on the current car, saves it under the car's PlayerPrefs key, and
    /// activates the text object when it is not active in the hierarchy.
    /// </summary>
    private void HandlePlate()
    {
        menuCars[carIndex].plateText.text = UIManager.instance.plateInput.text;
        PlayerPrefs.SetString("plate" + carIndex, UIManager.instance.plateInput.text);

        if (!menuCars[carIndex].plateText.gameObject.activeInHierarchy)
        {
            menuCars[carIndex].plateText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same as HandlePlate, for the window text and its own per-car key.
    /// </summary>
    private void HandleWindowText()
    {
        menuCars[carIndex].windowText.text = UIManager.instance.windowTextInput.text;
        PlayerPrefs.SetString("windowText" + carIndex, UIManager.instance.windowTextInput.text);

        if (!menuCars[carIndex].windowText.gameObject.activeInHierarchy)
        {
            menuCars[carIndex].windowText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same park-then-mount scheme as HandleSpoilers, for the scoop mount.
    /// </summary>
    private void HandleScoop(int newIndex) 
    {
        scoops[scoopIndex].SetActive(false);
        scoops[scoopIndex].transform.parent = scoopTransform.transform;
        scoopIndex = newIndex;

        //Set new scoop.
        scoops[scoopIndex].transform.parent = menuCars[carIndex].scoop.transform;
        scoops[scoopIndex].transform.localPosition = Vector3.zero;
        scoops[scoopIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);

        scoops[scoopIndex].SetActive(true);

        garageObjects = GarageObjects.SCOOP;
    }


    #endregion
}
