/*
 * Caches the attached WheelCollider on first access and, every physics step, refreshes a
 * speed-like value derived from its rpm and radius.
 */
using UnityEngine;

[RequireComponent(typeof(WheelCollider))]
public class RCC_WheelCollider : MonoBehaviour
{
    private WheelCollider _wheelCollider;
    public WheelCollider wheelCollider
    {
        get
        {
            if (_wheelCollider == null)
            {
                _wheelCollider = GetComponent<WheelCollider>();
            }

            return _wheelCollider;
        }
    }

    internal float wheelRPMToSpeed;

    void FixedUpdate()
    {
        // Example: 300 rpm on a 0.29 radius gives 300 * 0.29 / 2.9 = 30.
        wheelRPMToSpeed = (wheelCollider.rpm * wheelCollider.radius) / 2.9f;
    }

}
