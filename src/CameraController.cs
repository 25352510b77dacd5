using UnityEngine;

/// <summary>
/// Keeps the game camera on the player car at the view MobileDrag picks, turned by the drag.
/// </summary>
public class CameraController : MonoBehaviour
{
    public MobileDrag drag;
    // One offset from the car per view.
    public Vector3[] views;
    public float orbitSpeed = 0.2f;

    float yaw;
    float pitch;
    Transform car;

    void LateUpdate()
    {
        if (car == null)
        {
            BRIDAVEX.VehicleController vehicle = FindObjectOfType<BRIDAVEX.VehicleController>();
            if (vehicle == null)
            {
                return;
            }
            car = vehicle.transform;
        }

        yaw += drag.orbitX * orbitSpeed;
        pitch = Mathf.Clamp(pitch - drag.orbitY * orbitSpeed, -30f, 60f);

        transform.position = car.position + car.rotation * Quaternion.Euler(pitch, yaw, 0) * views[drag.nextCamIndex];
        transform.LookAt(car);
    }

    public void Reset()
    {
        yaw = 0;
        pitch = 0;
    }
}
