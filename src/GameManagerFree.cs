using UnityEngine;

/// <summary>
/// Free-roam counters: the running challenge's count against its goal, and the money picked up.
/// </summary>
public class GameManagerFree : MonoBehaviour
{
    public static GameManagerFree instance;

    public int CurrentCount { get; set; }
    public int CollectedMoney { get; set; }

    [HideInInspector]
    public int totalCount;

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
