/*
 * Keeps a static flag, shared by every instance and reset in Start, that is true while a
 * player-tagged collider is inside this trigger.
 */
using UnityEngine;

public class TriggerFront : MonoBehaviour
{
    public static bool isColliding;
    void Start()
    {
        isColliding = false;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.PLAYER_TAG))
        {
            isColliding = true;
		}
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.PLAYER_TAG))
        {
            isColliding = false;
		}
    }
}
