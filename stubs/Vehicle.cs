// Stand-in for the vehicle physics kit (namespace BRIDAVEX): the members the game's scripts use.
// No physics runs: the motion values (speed, wheel spin, slip, impacts) are fields the host sets;
// wheelData holds one entry per wheel.
using System;
using UnityEngine;

namespace BRIDAVEX
{
    public class GroundMaterial
    {
        public enum SurfaceType { Road, Offroad }
        public SurfaceType surfaceType;
    }

    [Serializable]
    public class Wheel
    {
        public WheelCollider wheelCollider;
        public Transform wheelTransform;
        public bool drive;
    }

    public class WheelData
    {
        public Wheel wheel;
        public Transform transform;
        public GroundMaterial groundMaterial;
        public float angularVelocity, combinedTireSlip, downforce;
    }

    public class VehicleController : MonoBehaviour
    {
        public Wheel[] wheels = new Wheel[0];
        public WheelData[] wheelData = new WheelData[0];
        public float maxSpeedForward = 27f, rollingResistance = 0.05f;
        public float speed, throttleInput, steerAngle;
        public bool processContacts, computeExtendedTireData, isHardImpact, isHardDrag;
        public Vector3 localImpactVelocity, localImpactPosition, localDragVelocity, localDragPosition;
        public event Action onImpact;

        public Transform cachedTransform => transform;
        public Rigidbody cachedRigidbody => GetComponent<Rigidbody>();

        void Awake()
        {
            wheelData = Array.ConvertAll(wheels, w => new WheelData { wheel = w, transform = w.wheelCollider.transform });
        }

        void OnCollisionEnter(Collision col)
        {
            if (processContacts) onImpact?.Invoke();
        }
    }

    public class VehicleStandardInput : MonoBehaviour
    {
        public float steer;
    }

    public class DriftAddOn : MonoBehaviour { }
}
