/*
 * Holds an editable list of colours as an asset made from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "galmelin/Color Data")]
public class ColorData : ScriptableObject
{
    public Color[] colors;
}
