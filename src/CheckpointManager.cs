/*
 * Moves one trigger along the checkpoint route. Each player entry advances the index and jumps the
 * trigger to the next position. At the total count, it reports the count to GameManager and
 * deactivates itself.
 */
using UnityEngine;

public class CheckpointManager : MonoBehaviour
{
    public static CheckpointManager instance;
    [HideInInspector]
    public int currentPoint;
    bool next;


    void Start()
    {
        next = true;
        currentPoint = 0;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag(Constants.PLAYER_TAG) && next)
        {
            NextPoint();
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag(Constants.PLAYER_TAG))
        {
            next = true;
        }
    }

    private void NextPoint()
    {
        this.currentPoint++;
        if (currentPoint == InstantiateManager.instance.totalCpPoints)
        {
            GameManager.instance.collectedCp = currentPoint;
            GameManager.instance.isCpfinished = true;
            gameObject.SetActive(false);
        }
        else
        {
            this.transform.position = InstantiateManager.instance.CurrentCpPos(currentPoint).position;
        }
        // Blocking further points until the player exits stops a single pass through the trigger
        // from counting twice.
        next = false;
    }
}
