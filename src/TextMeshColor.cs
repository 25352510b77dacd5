/*
 * An empty component with no fields or behaviour, so attaching it has no effect.
 */
using UnityEngine;

public class TextMeshColor : MonoBehaviour
{
}
