/*
 * Counts the drift round's time down each frame and flags it over once it reaches zero. The flag
 * then stops the countdown, so time can stay slightly below zero.
 */
using UnityEngine;

public class GameManagerDrift : MonoBehaviour
{
    public static GameManagerDrift instance;

    // Seconds of drifting before the time is over.
    public float time = 120f;

    [HideInInspector]
    public int driftPoint;
    [HideInInspector]
    public bool isTimeOver;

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

    void Update()
    {
        if (isTimeOver)
        {
            return;
        }

        time -= Time.deltaTime;
        if (time <= 0)
        {
            isTimeOver = true;
        }
    }
}
