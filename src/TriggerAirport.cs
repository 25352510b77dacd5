/*
 * When a Player-tagged collider leaves this trigger, it hides the city and shows the airport,
 * skipping either one if unset.
 */
using UnityEngine;

public class TriggerAirport : MonoBehaviour {

    public GameObject city;
    public GameObject airport;

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if(city != null)
                city.SetActive(false);

            if(airport != null)
                airport.SetActive(true);
        }
    }
}
