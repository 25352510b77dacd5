/*
 * Asset holding integer price arrays, one for cars and one for each customization category.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("galmelin/Prices"))]
public class Prices : ScriptableObject
{
    public int[] carPrices;
    public int[] wheels;
    public int[] spoilers;
    public int[] carColors;
    public int[] stickers;
    public int[] windows;
    public int[] scoops;
}
