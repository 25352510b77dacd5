/*
 * Trigger zone: the first Player-tagged entry calls MoveRightLeftOn with false, and a Player exit
 * calls MoveRightLeftOff and removes this object.
 */
using UnityEngine;

public class MoveRight : MonoBehaviour
{
    bool once = true;

    private void Start()
    {
        once = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if (once == true)
            {
                GameUITraffic.instance.MoveRightLeftOn(false);
                once = false;
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // Same call as in MoveLeft, because the off call takes no direction flag.
            GameUITraffic.instance.MoveRightLeftOff();
            Destroy(gameObject);
        }
    }
}
