/*
 * Each enable grows the Y scale to 1 over 0.2 seconds, and disabling resets it to 0.
 */
using UnityEngine;

public class TextScale : MonoBehaviour {

    private void OnEnable()
    {
        LeanTween.scaleY(gameObject, 1f, 0.2f);
    }

    void OnDisable () {
        gameObject.transform.localScale = new Vector3(1f, 0f, 1f);
    }
}
