/*
 * Turns UI drag events into orbit input: during a drag, orbitX and orbitY hold the latest pointer
 * delta in pixels, and they drop to zero when the drag ends. NextCam steps nextCamIndex through 0,
 * 1, 2 and back to 0, resetting the camera controller on every step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MobileDrag : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public float orbitX;
    public float orbitY;

    public int nextCamIndex;

    public CameraController camController;

    void Start()
    {
        orbitX = 0f;
        orbitY = 0f;

        nextCamIndex = 0;
    }

    public void OnDrag(PointerEventData data) 
    {
        orbitX = data.delta.x;
        orbitY = data.delta.y;
    }

    public void OnEndDrag(PointerEventData data)
    {
        orbitX = 0f;
        orbitY = 0f;
    }


    public void NextCam()
    {
        if(nextCamIndex == 1)
        {
            camController.Reset();
            nextCamIndex = 2;
        }
        else if (nextCamIndex == 2)
        {
            camController.Reset();
            nextCamIndex = 0;

        }
        else
        {
            camController.Reset();
            nextCamIndex = 1;
        }
    }
}
