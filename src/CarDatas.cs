/*
 * An asset made from the editor's asset menu. It holds one serialized slot per car with its unlock
 * state, selected part indices, camber and front and back suspension values. Each slot also keeps
 * a bool array for every kind of part.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "galmelin/Car Datas")]
public class CarDatas : ScriptableObject
{
    [SerializeField] public CarDataSlots[] carDataSlots;
}

[System.Serializable]
public class CarDataSlots
{
    public bool isCarUnlocked;
    public int wheelIndex;
    public int spoilerIndex;
    public int carColorIndex;
    public int stickerIndex;
    public int windowIndex;
    public int scoopIndex;
    public float camber;
    public float suspensionFront;
    public float suspensionBack;
    public bool[] wheels;
    public bool[] spoilers;
    public bool[] carColor;
    public bool[] stickers;
    public bool[] windows;
    public bool[] scoops;
}
