/*
 * Holds the part objects, wheel colliders, text meshes and materials of the car shown in the menu,
 * plus the selected index for each customization category, all starting at 0; it has no behaviour
 * of its own.
 */
using TMPro;
using UnityEngine;

public class MenuCar : MonoBehaviour
{
    public GameObject FR;
    public GameObject FL;
    public GameObject RR;
    public GameObject RL;
    public GameObject spoiler;
    public GameObject sticker;
    public GameObject scoop;

    public WheelCollider[] wc;

    public TextMeshPro plateText;
    public TextMeshPro windowText;

    public Material carBodyMat;
    public Material windowMat;

    [HideInInspector]
    public int wheelIndex = 0;
    [HideInInspector]
    public int spoilerIndex = 0;
    [HideInInspector]
    public int carColorIndex = 0;
    [HideInInspector]
    public int stickerIndex = 0;
    [HideInInspector]
    public int windowIndex = 0;
    [HideInInspector]
    public int scoopIndex = 0;
}
