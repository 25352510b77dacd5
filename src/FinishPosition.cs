using UnityEngine;

/// <summary>
/// Marker component only: its transform places something in a level.
/// </summary>
public class FinishPosition : MonoBehaviour
{
}
