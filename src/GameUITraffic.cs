/*
 * Shows or hides the traffic lane prompts through one static instance. The forward prompt toggles
 * on its own, while left and right are always set together.
 */
using UnityEngine;

/// <summary>
/// The lane prompts of the traffic mode.
/// </summary>
public class GameUITraffic : MonoBehaviour
{
    public static GameUITraffic instance;

    public GameObject moveForward;
    public GameObject moveLeft;
    public GameObject moveRight;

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

    public void MoveForwardOn()
    {
        moveForward.SetActive(true);
    }

    public void MoveForwardOff()
    {
        moveForward.SetActive(false);
    }

    /// <summary>
    /// True shows left and hides right; false does the reverse, so at most one side prompt shows.
    /// </summary>
    public void MoveRightLeftOn(bool left)
    {
        moveLeft.SetActive(left);
        moveRight.SetActive(!left);
    }

    public void MoveRightLeftOff()
    {
        moveLeft.SetActive(false);
        moveRight.SetActive(false);
    }
}
