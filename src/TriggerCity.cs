/*
 * When the player leaves this trigger, the city object is shown and the airport object is hidden.
 */
using UnityEngine;

public class TriggerCity : MonoBehaviour
{
    public GameObject city;       // lo que quieres activar
    public GameObject airport;    // lo que quieres desactivar

    private void OnTriggerExit(Collider col)
    {
        // Only colliders tagged Player count, and an unassigned object is skipped.
        if (col.gameObject.CompareTag("Player"))
        {
            if (city != null)
            {
                city.SetActive(true);
            }

            if (airport != null)
            {
                airport.SetActive(false);
            }
        }
    }
}
