using UnityEngine;
using BRIDAVEX;

public class CarCrash : MonoBehaviour
{
    private void OnCollisionEnter(Collision col)
    {
        // Only modes 0, 3 and 5 react to a crash, and each sets a flag on its own manager. That
        // manager's instance must exist in the scene for its mode.
        if (col.gameObject.CompareTag(Constants.OBSTACLE_TAG)
            || col.gameObject.CompareTag("TrafficCar"))
        {
            if (GameMode.gameType == 0)
            {
                GameManager.instance.isCrashed = true;
            }
            if (GameMode.gameType == 3)
            {
                GameManagerNight.instance.isCrashed = true;
            }
            if(GameMode.gameType == 5)
            {
                GameManagerTraffic.instance.isCarHit = true;
            }
        }
    }
}
