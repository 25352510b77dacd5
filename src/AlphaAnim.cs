/*
 * Pulses this UI text's alpha toward 0.4 and back in a looping one-second tween while enabled;
 * disabling cancels it and restores opaque white.
 */
using UnityEngine;
using UnityEngine.UI;
using BRIDAVEX;

public class AlphaAnim : MonoBehaviour
{
    private RectTransform rect;
    private void OnDisable()
    {
        LeanTween.cancel(gameObject);

        if (rect != null)
        {
            rect.GetComponent<Text>().color = Color.white;
        }
    }

    private void OnEnable()
    {
        if (rect == null)
        {
            rect = GetComponent<RectTransform>();
        }
        if (rect != null)
        {
            LeanTween.alphaText(rect, .4f, 1f).setLoopPingPong();
        }
    }
}
