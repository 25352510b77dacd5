/*
 * Asset holding an array of vehicle controller references, creatable from the Assets menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("galmelin/Player Cars"))]
public class PlayerCars : ScriptableObject
{
    public BRIDAVEX.VehicleController[] cars;
}
