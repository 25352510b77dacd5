/*
 * Keeps the night run's crash flag on one static instance; later copies destroy their object.
 */
using UnityEngine;

public class GameManagerNight : MonoBehaviour
{
    public static GameManagerNight instance;

    [HideInInspector]
    public bool isCrashed;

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
