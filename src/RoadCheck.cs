using UnityEngine;

public class RoadCheck : MonoBehaviour
{
    public static bool outOfRoad;
    // Start is called before the first frame update
    void Start()
    {
        outOfRoad = false;
    }

    /// <summary>
    /// Fires only on entering; the flag stays true, since nothing here clears it after exit.
    /// </summary>
    void OnTriggerEnter (Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            outOfRoad = true;
        }
    }
}
