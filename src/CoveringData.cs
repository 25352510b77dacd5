/*
 * A data asset with no fields of its own, made from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "galmelin/Covering Data")]
public class CoveringData : ScriptableObject
{
}
