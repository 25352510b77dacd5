using UnityEngine;

/// <summary>
/// A free-roam challenge marker: the player driving into it starts its kind of challenge.
/// </summary>
public class ChallengeMarker : MonoBehaviour
{
    public enum Kind { barrel, barrelExplode, redGreen }

    public Kind kind;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.PLAYER_TAG))
        {
            // InstantiateFree names each marker after its index in challengeObjects.
            InstantiateFree.instance.challengeIndex = int.Parse(gameObject.name);
            InstantiateFree.instance.DeactivateChallenges();
            GameManagerFree.instance.CurrentCount = 0;

            if (kind == Kind.barrel)
                InstantiateFree.instance.CreateBarrelChallenge();
            else if (kind == Kind.barrelExplode)
                InstantiateFree.instance.CreateBarrelExplodeChallenge();
            else
                InstantiateFree.instance.CreateRedGreenChallenge();
        }
    }
}
