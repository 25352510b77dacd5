/*
 * Flags a red-light hit when the player enters, then destroys itself.
 */
using UnityEngine;

public class LightRed : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameManagerTraffic.instance.isRedLight = true;
            Destroy(gameObject);
        }
    }
}
