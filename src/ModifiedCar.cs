/*
 * Dresses the player's car in a game scene from its saved customization. Start reads the slot of
 * SaveManager.instance.OwnedCarIndex, derives two suspension flags and applies per-car suspension
 * offsets. It then builds the wheels, spoiler and scoop from the data assets and sets the paint,
 * sticker and window colour. All of this happens once in Start, and SetCarColor reads
 * GameMode.gameType, which has to be set before this scene starts.
 */
using UnityEngine;

public class ModifiedCar : MonoBehaviour
{
    public WheelData wheelData;
    public SpoilerData spoilerData;
    public ColorData carColorData;
    public StickerData stickerData;
    public ColorData windowColorData;
    public ScoopData scoopData;

    public GameObject sticker;
    public Transform spoilerTransform;
    public Transform scoopTransform;

    public Material carMaterial;
    public Material windowMaterial;

    private int wheelIndex;
    private int spoilerIndex;
    private int carColorIndex;
    private int stickerIndex;
    private int windowIndex;
    private int scoopIndex;

    private float camber;
    private float suspensionFront;
    private float suspensionBack;

    /// <summary>
    /// Both flags come from the saved suspension values, before the per-car offsets are added.
    /// </summary>
    private bool isDown;
    private bool isFrontUp;

    void Start()
    {
        int carIndex = SaveManager.instance.OwnedCarIndex;

        wheelIndex = SaveManager.instance.carDatas.carDataSlots[carIndex].wheelIndex;
        spoilerIndex = SaveManager.instance.carDatas.carDataSlots[carIndex].spoilerIndex;
        carColorIndex = SaveManager.instance.carDatas.carDataSlots[carIndex].carColorIndex;
        stickerIndex = SaveManager.instance.carDatas.carDataSlots[carIndex].stickerIndex;
        windowIndex = SaveManager.instance.carDatas.carDataSlots[carIndex].windowIndex;

        camber = SaveManager.instance.carDatas.carDataSlots[carIndex].camber;
        suspensionFront = SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionFront;
        suspensionBack = SaveManager.instance.carDatas.carDataSlots[carIndex].suspensionBack;

        scoopIndex = SaveManager.instance.carDatas.carDataSlots[carIndex].scoopIndex;

        #region DIFFRENT CAR REGULATIONS

        // Lowered when both saved heights are under 0.23, for example front 0.2 and back 0.22.
        if (suspensionFront < 0.23f && suspensionBack < 0.23f)
        {
            isDown = true;
        }
        else
        {
            isDown = false;
        }

        // Front raised when front exceeds back by more than 0.09, for example 0.3 and 0.2, a
        // difference of 0.1.
        if (suspensionFront - suspensionBack > 0.09)
        {
            isFrontUp = true;
        }
        else
        {
            isFrontUp = false;
        }

        // Each car's offset moves front and back by the same amount, so the front-back difference
        // checked below is still the saved one. Car 1 drops by 0.1; cars 0, 2 and 3 rise by 0.01,
        // 0.05 and 0.06.
        if (carIndex == 0)
        {
            suspensionFront += 0.01f;
            suspensionBack += 0.01f;
        }

        if (carIndex == 1)
        {
            suspensionFront -= 0.1f;
            suspensionBack -= 0.1f;
        }

        if (carIndex == 2)
        {
            suspensionFront += 0.05f;
            suspensionBack += 0.05f;
        }

        if (carIndex == 3)
        {
            suspensionFront += 0.06f;
            suspensionBack += 0.06f;
        }

        // Trims the front by 0.02 when it stands more than 0.07 above the back. Saved 0.3/0.2 on
        // car 1 becomes 0.2/0.1, then front 0.18. A saved difference of 0.08 triggers this trim
        // but not isFrontUp.
        if(suspensionFront - suspensionBack > 0.07f)
        {
            suspensionFront -= 0.02f;
        }

        #endregion

        CreateWheels();
        CreateSpoiler();
        SetCarColor();
        SetSticker();
        SetWindowColor();
        CreateScoop();
    }

    /// <summary>
    /// Slots 0 and 2 get -camber and a wheel model turned 180 degrees about Y; slots 1 and 3 get
    /// +camber. The rear colliders copy the front rotations instead of reading their own.
    /// </summary>
    void CreateWheels()
    {
        BRIDAVEX.VehicleController bridavex = GetComponent<BRIDAVEX.VehicleController>();

        // Only the Z angle is replaced; X and Y come from the front collider's current world
        // rotation.
        Vector3 flRotation = bridavex.wheels[1].wheelCollider.transform.rotation.eulerAngles;
        flRotation.z = camber;

        Vector3 frRotation = bridavex.wheels[0].wheelCollider.transform.rotation.eulerAngles;
        frRotation.z = -camber;

        bridavex.wheels[1].wheelCollider.transform.rotation = Quaternion.Euler(flRotation);
        bridavex.wheels[0].wheelCollider.transform.rotation = Quaternion.Euler(frRotation);

        bridavex.wheels[3].wheelCollider.transform.rotation = Quaternion.Euler(flRotation);
        bridavex.wheels[2].wheelCollider.transform.rotation = Quaternion.Euler(frRotation);

        // The adjusted front height goes to slots 0 and 1, the back height to slots 2 and 3.
        bridavex.wheels[0].wheelCollider.suspensionDistance = suspensionFront;
        bridavex.wheels[1].wheelCollider.suspensionDistance = suspensionFront;
        bridavex.wheels[2].wheelCollider.suspensionDistance = suspensionBack;
        bridavex.wheels[3].wheelCollider.suspensionDistance = suspensionBack;

        // Either flag replaces all four springs with one setting: spring 30000, damper 3500,
        // target 0.49. With neither flag set, the colliders keep the springs they already had.
        if(isDown)
        {
            JointSpring js = new JointSpring();
            js.spring = 30000f;
            js.damper = 3500f;
            js.targetPosition = 0.49f;

            bridavex.wheels[0].wheelCollider.suspensionSpring = js;
            bridavex.wheels[1].wheelCollider.suspensionSpring = js;
            bridavex.wheels[2].wheelCollider.suspensionSpring = js;
            bridavex.wheels[3].wheelCollider.suspensionSpring = js;
        }

        if(isFrontUp)
        {
            JointSpring js = new JointSpring();
            js.spring = 30000f;
            js.damper = 3500f;
            js.targetPosition = 0.49f;

            bridavex.wheels[0].wheelCollider.suspensionSpring = js;
            bridavex.wheels[1].wheelCollider.suspensionSpring = js;
            bridavex.wheels[2].wheelCollider.suspensionSpring = js;
            bridavex.wheels[3].wheelCollider.suspensionSpring = js;
        }

        // Each wheel model is created as a child of the controller's wheel transform, so it moves
        // with that transform; an index outside wheelData.wheels throws.
        GameObject wheelFR =  Instantiate(wheelData.wheels[wheelIndex], bridavex.wheels[0].wheelTransform);
        GameObject wheelFL = Instantiate(wheelData.wheels[wheelIndex], bridavex.wheels[1].wheelTransform);

        wheelFR.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

        GameObject wheelRR = Instantiate(wheelData.wheels[wheelIndex], bridavex.wheels[2].wheelTransform);
        GameObject wheelRL = Instantiate(wheelData.wheels[wheelIndex], bridavex.wheels[3].wheelTransform);

        wheelRR.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
    }

    void CreateSpoiler()
    {
        // Spoiler and scoop indices address their arrays directly, so entry 0 is instantiated like
        // any other, unlike the sticker.
        Instantiate(spoilerData.spoilers[spoilerIndex], spoilerTransform);
    }

    void SetCarColor()
    {
        // This writes to the material asset itself, so every renderer sharing carMaterial changes
        // colour.
        carMaterial.color = carColorData.colors[carColorIndex];

        // The night mode gets a duller paint finish than the other modes.
        if (GameMode.gameType == GameMode.GameType.night)
        {
            // _Metallic and _Glossiness are the property names used by Unity's Standard shader.
            carMaterial.SetFloat("_Metallic", 0.2f);
            carMaterial.SetFloat("_Glossiness", 0.4f);
        }
        else
        {
            carMaterial.SetFloat("_Metallic", 1f);
            carMaterial.SetFloat("_Glossiness", 0.7f);
        }
    }

    void SetSticker()
    {
        // Sticker index 0 means no sticker. Other values are offset by one into
        // stickerData.stickers, so index 3 shows stickers[2].
        if (stickerIndex == 0)
        {
            sticker.SetActive(false);
        }
        else
        {
            sticker.SetActive(true);
            // Renderer.material gives this renderer its own material instance, so the texture
            // change stays on this object.
            sticker.GetComponent<Renderer>().material.mainTexture = stickerData.stickers[stickerIndex - 1];
        }
    }

    void SetWindowColor()
    {
        windowMaterial.color = windowColorData.colors[windowIndex];
    }
    
    void CreateScoop()
    {
        Instantiate(scoopData.scoops[scoopIndex], scoopTransform);
    }
}
