/*
 * An asset type holding an array of spoiler GameObjects, created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Spoiler Data", menuName = "galmelin/Spoiler Data")]
public class SpoilerData : ScriptableObject
{
    public GameObject[] spoilers;
}
