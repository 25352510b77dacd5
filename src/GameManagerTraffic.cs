/*
 * Holds the traffic run's hit and red-light flags and its light count on one static instance;
 * duplicates destroy their object.
 */
using UnityEngine;

public class GameManagerTraffic : MonoBehaviour
{
    public static GameManagerTraffic instance;

    [HideInInspector]
    public bool isCarHit;
    [HideInInspector]
    public bool isRedLight;
    [HideInInspector]
    public int trafficLightCount;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
