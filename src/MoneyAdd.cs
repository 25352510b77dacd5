/*
 * Adds one to GameManagerFree's CollectedMoney the first time a player-tagged collider enters the
 * trigger, then hides itself.
 */
using UnityEngine;

public class MoneyAdd : MonoBehaviour
{
    /// <summary>
    /// Armed only in Start, which Unity runs once per component, so enabling the object again later
    /// does not let it count again.
    /// </summary>
    bool once;

    void Start()
    {
        once = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag(Constants.PLAYER_TAG) && once)
        {
            GameManagerFree.instance.CollectedMoney += 1;

            once = false;
            gameObject.SetActive(false);
        }
    }
}
