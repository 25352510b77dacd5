using UnityEngine;

public class Rotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // One full turn every 2.5 seconds, looping with no end.
        LeanTween.rotateAround(this.gameObject, Vector3.up, 360f, 2.5f).setLoopClamp();
    }
}
