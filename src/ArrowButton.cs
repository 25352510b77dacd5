using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on an arrow button: holds ArrowControl's left or right flag while pressed, and on release
/// clears it and lets the steer ease back.
/// </summary>
public class ArrowButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool left;

    public void OnPointerDown(PointerEventData data)
    {
        if (left)
        {
            ArrowControl.left = true;
        }
        else
        {
            ArrowControl.right = true;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (left)
        {
            ArrowControl.left = false;
            ArrowControl.left2 = true;
        }
        else
        {
            ArrowControl.right = false;
            ArrowControl.right2 = true;
        }
    }
}
