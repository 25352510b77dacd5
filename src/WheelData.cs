/*
 * Asset holding the wheel prefabs that Utilities.CreateWheels instantiates by index.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "galmelin/Wheel Data", fileName = "Wheel Data")]
public class WheelData : ScriptableObject
{
	public GameObject[] wheels;
}
