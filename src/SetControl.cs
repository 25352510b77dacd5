/*
 * Sets up the driving HUD for the scheme stored under the "control" preference when the scene
 * starts. Steering input comes from the steering object, the arrow object or an added TiltControl
 * component. The four buttons are re-anchored to match that scheme.
 */
using UnityEngine;

public class SetControl : MonoBehaviour {

    [Tooltip("0:gas, 1:brake, 2:handbrake, 3:gears")]
    public RectTransform[] btns;
    public GameObject steering;
    public GameObject arrow;

	void Start () {
        // A missing key reads as 0, and any value other than 1 or 2 falls to the default steering
        // layout.
        int type = PlayerPrefs.GetInt("control");
        switch (type)
        {
            default:
                Steering();
                break;
            case 1:
                Tilt();
                break;
            case 2:
                Arrow();
                break;
        }
	}

    void Steering()
    {
        arrow.SetActive(false);
        steering.SetActive(true);

        // Setting anchorMin, anchorMax and pivot to the same point makes anchoredPosition an
        // offset from that point of the parent. Here btns[0] sits flush in the bottom-right
        // corner, and btns[1] at (-121, 0) sits 121 units to its left.
        btns[0].anchorMin = new Vector2(1, 0);
        btns[0].anchorMax = new Vector2(1, 0);
        btns[0].pivot = new Vector2(1, 0);
        btns[0].anchoredPosition = new Vector2(-0, 0);

        btns[1].anchorMin = new Vector2(1, 0);
        btns[1].anchorMax = new Vector2(1, 0);
        btns[1].pivot = new Vector2(1, 0);
        btns[1].anchoredPosition = new Vector2(-121, 0);

        // The last two buttons hang from the midpoint of the right edge, offset by the given
        // amounts.
        btns[2].anchorMin = new Vector2(1, 0.5f);
        btns[2].anchorMax = new Vector2(1, 0.5f);
        btns[2].pivot = new Vector2(1, 0.5f);
        btns[2].anchoredPosition = new Vector2(-85, -30);

        btns[3].anchorMin = new Vector2(1, 0.5f);
        btns[3].anchorMax = new Vector2(1, 0.5f);
        btns[3].pivot = new Vector2(1, 0.5f);
        btns[3].anchoredPosition = new Vector2(-5, 10);
    }

    void Tilt()
    {
        arrow.SetActive(false);
        steering.SetActive(false);
        // Tilt adds a TiltControl, which drives steering from the accelerometer. Only btns[1]
        // moves, to the bottom-left corner, and the other buttons keep the steering layout.
        gameObject.AddComponent<TiltControl>();

        btns[0].anchorMin = new Vector2(1, 0);
        btns[0].anchorMax = new Vector2(1, 0);
        btns[0].pivot = new Vector2(1, 0);
        btns[0].anchoredPosition = new Vector2(-0, 0);

        btns[1].anchorMin = new Vector2(0, 0);
        btns[1].anchorMax = new Vector2(0, 0);
        btns[1].pivot = new Vector2(0, 0);
        btns[1].anchoredPosition = new Vector2(-0, 0);

        btns[2].anchorMin = new Vector2(1, 0.5f);
        btns[2].anchorMax = new Vector2(1, 0.5f);
        btns[2].pivot = new Vector2(1, 0.5f);
        btns[2].anchoredPosition = new Vector2(-85, -30);

        btns[3].anchorMin = new Vector2(1, 0.5f);
        btns[3].anchorMax = new Vector2(1, 0.5f);
        btns[3].pivot = new Vector2(1, 0.5f);
        btns[3].anchoredPosition = new Vector2(-5, 10);
    }

    /// <summary>
    /// The button layout matches Steering, and only the arrow object is shown instead of the
    /// steering object.
    /// </summary>
    void Arrow()
    {
        arrow.SetActive(true);
        steering.SetActive(false);

        btns[0].anchorMin = new Vector2(1, 0);
        btns[0].anchorMax = new Vector2(1, 0);
        btns[0].pivot = new Vector2(1, 0);
        btns[0].anchoredPosition = new Vector2(-0, 0);

        btns[1].anchorMin = new Vector2(1, 0);
        btns[1].anchorMax = new Vector2(1, 0);
        btns[1].pivot = new Vector2(1, 0);
        btns[1].anchoredPosition = new Vector2(-121, 0);

        btns[2].anchorMin = new Vector2(1, 0.5f);
        btns[2].anchorMax = new Vector2(1, 0.5f);
        btns[2].pivot = new Vector2(1, 0.5f);
        btns[2].anchoredPosition = new Vector2(-85, -30);

        btns[3].anchorMin = new Vector2(1, 0.5f);
        btns[3].anchorMax = new Vector2(1, 0.5f);
        btns[3].pivot = new Vector2(1, 0.5f);
        btns[3].anchoredPosition = new Vector2(-5, 10);
    }
}
