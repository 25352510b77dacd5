/*
 * Shows a panel that counts down by draining a child Image's fill and then hides itself. OnDisable
 * resets the fill, the timer and the collapsed Y scale, so each activation scales up and counts
 * down from the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitDestroy : MonoBehaviour
{
	private float time = 6f;
    private Image img;

    void OnEnable()
    {
        if (img == null)
        {
            // Takes the fifth Image found on this object and its children, so the hierarchy order
            // decides which image drains.
            img = GetComponentsInChildren<Image>()[4];
        }
        Utilities.ScaleUp(gameObject);
    }

    void OnDisable()
    {
        if (img != null)
        {
            img.fillAmount = 1f;
        }
        time = 6f;
        gameObject.transform.localScale = new Vector3(1f, 0f, 1f);
    }

    void Update()
    {
        // Decreasing image fill amount over the timer.
        if (time > 0)
        {
            // time stays at 6 while counting, so each frame removes deltaTime/6 of the fill, and a
            // full fill empties in about 6 seconds.
            if (img)
                img.fillAmount -= (1f / time) * Time.deltaTime;
        }

        // Hiding object once the fill is empty.
        if (img.fillAmount <= 0f)
        {
            time = 0f;
            gameObject.SetActive(false);
        }
    }
}
