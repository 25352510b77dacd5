/*
 * Adds one to GameManagerFree's CurrentCount the first time a player-tagged collider enters the
 * trigger, then hides itself.
 */
using UnityEngine;

public class ObjectGreen : MonoBehaviour
{
    bool once;

    void Start()
    {
        once = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag(Constants.PLAYER_TAG) && once)
        {
            GameManagerFree.instance.CurrentCount += 1;
            once = false;
            gameObject.SetActive(false);
        }

        
    }
}
