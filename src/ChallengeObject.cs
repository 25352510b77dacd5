/*
 * Adds one to the free mode manager's count on the first collision while that manager exists.
 * Later collisions add nothing.
 */
using UnityEngine;

public class ChallengeObject : MonoBehaviour
{
    bool once;

    private void Start() 
    {
        once = true;    
    }

    private void OnCollisionEnter(Collision col)
    {
        if(once && GameManagerFree.instance != null)
        {
            GameManagerFree.instance.CurrentCount++;
            once = false;
        }
    }
}
