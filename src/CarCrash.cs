using UnityEngine;
using BRIDAVEX;

public class CarCrash : MonoBehaviour
{
    private void OnCollisionEnter(Collision col)
    {
        // Only the parking, night and traffic modes react to a crash, and each sets a flag on its own
        // manager. That manager's instance must exist in the scene for its mode.
        if (col.gameObject.CompareTag(Constants.OBSTACLE_TAG)
            || col.gameObject.CompareTag("TrafficCar"))
        {
            if (GameMode.gameType == GameMode.GameType.parking)
            {
                GameManager.instance.isCrashed = true;
            }
            if (GameMode.gameType == GameMode.GameType.night)
            {
                GameManagerNight.instance.isCrashed = true;
            }
            if(GameMode.gameType == GameMode.GameType.traffic)
            {
                GameManagerTraffic.instance.isCarHit = true;
            }
        }
    }
}
