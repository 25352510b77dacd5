/*
 * Trigger zone: the first Player-tagged entry calls MoveForwardOn, and a Player exit calls
 * MoveForwardOff and destroys this object.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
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
            if(once == true)
            {
                GameUITraffic.instance.MoveForwardOn();
                // Cleared so further Player entries before the exit skip the call.
                once = false;
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameUITraffic.instance.MoveForwardOff();
            Destroy(gameObject);
        }
    }
}
