/*
 * Swings the barrier to -60 degrees on Z over two seconds when a player-tagged collider enters the
 * trigger, and back to 0 on exit.
 */
using UnityEngine;

public class Barrier : MonoBehaviour
{
    public GameObject bariyer;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.PLAYER_TAG))
        {
            LeanTween.rotateZ(bariyer, -60, 2);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.PLAYER_TAG))
        {
            LeanTween.rotateZ(bariyer, 0, 2);
        }
    }
}
