/*
 * An asset type holding an array of scoop GameObjects, created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Scoop Data", menuName = "galmelin/Scoop Data")]
public class ScoopData : ScriptableObject
{
    public GameObject[] scoops;
}
