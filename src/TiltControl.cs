/*
 * Steers the vehicle by device tilt, low-pass filtering the accelerometer's X axis into the
 * vehicle input's steer value every frame.
 */
using UnityEngine;

public class TiltControl : MonoBehaviour
{
    private float AccelerometerUpdateInterval;
    private float LowPassKernelSeconds = 0.4f;
    private float LowPassFilterFactor;
    private float LowPassValue;
    private BRIDAVEX.VehicleStandardInput vehicleInput;

    void Start()
    {
        AccelerometerUpdateInterval = 1.0f / 40.0f;
        // 0.025 / 0.4 gives 0.0625, so each frame the value moves 6.25% of the way toward the
        // current reading.
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelSeconds;
        LowPassValue = Input.acceleration.x;

        vehicleInput = FindObjectOfType<BRIDAVEX.VehicleStandardInput>();
    }

    void LateUpdate()
    {
        if (vehicleInput == null)
        {
            return;
        }

        vehicleInput.steer = LowPassFilterAccelerometer();
    }

    float LowPassFilterAccelerometer()
    {
        LowPassValue = Mathf.Lerp(LowPassValue, Input.acceleration.x, LowPassFilterFactor);
        return LowPassValue;
    }
}
