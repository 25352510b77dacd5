/*
 * Keeps a parking or checkpoint run's crash flag and checkpoint tally on one static instance; a
 * second copy destroys its own object.
 */
using UnityEngine;

/// <summary>
/// State of a parking or checkpoint run.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [HideInInspector]
    public bool isCrashed;
    [HideInInspector]
    public int collectedCp;
    [HideInInspector]
    public bool isCpfinished;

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
