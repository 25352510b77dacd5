/*
 * Marker component; the spawners read its position, rotation and name.
 */
using UnityEngine;

public class LevelCar : MonoBehaviour
{
}
