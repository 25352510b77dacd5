/*
 * Exposes the drift point and drift texts through one static instance; a second copy destroys its
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIDrift : MonoBehaviour
{
    public static GameUIDrift instance;

    public Text driftPointText;
    public Text driftText;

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
