/*
 * Counts one green light when the player enters, then destroys itself so the light counts once.
 */
using UnityEngine;

public class LightGreen : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameManagerTraffic.instance.trafficLightCount++;
            Destroy(gameObject);            
        }
    }

}
