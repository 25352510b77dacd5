/*
 * Trigger zone: the first Player-tagged entry calls MoveRightLeftOn with true, and a Player exit
 * calls MoveRightLeftOff and removes this object.
 */
using UnityEngine;

public class MoveLeft : MonoBehaviour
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
                // Passes true here, where MoveRight passes false to the same method.
                GameUITraffic.instance.MoveRightLeftOn(true);
                once = false;
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameUITraffic.instance.MoveRightLeftOff();
            Destroy(gameObject);
        }
    }
}
