/*
 * Simulates a manual gearbox by mapping a gear number from -1 to 5 onto a forward speed cap on
 * VehicleController and an engine ratio and gear index on VehicleAudio. The gear lives in a static
 * field, so every GearBox instance reads and writes the same value. OnEnable must find both
 * components before Start resets to gear 0 and applies it. ShiftUp and ShiftDown clamp the gear
 * and reapply it through SimulateShift, and shifting down into a forward gear also briefly raises
 * rolling resistance to brake the car.
 */
using System.Collections;
using BRIDAVEX;
using UnityEngine;


public class GearBox : MonoBehaviour
{
    public static int manuelGear;
    public static bool shiftDown;
    [Tooltip("0:R, 1:N, 2:1, 3:2, 4:3, 5:4, 6:5, 7:6")]
    public float[] gearRatios;
    public float differentialRatio = 3.7f;

    VehicleController m_vehicle;
    VehicleAudio      m_vehicleAudio;


    float lastGearValue;

    // Use this for initialization
    void OnEnable()
    {
        m_vehicle      = GetComponent<VehicleController>();
        m_vehicleAudio = GetComponent<VehicleAudio>();
    }
    void Start()
    {
        manuelGear = 0;
        shiftDown = false;
        SimulateShift();
    }
    void SimulateShift()
    {
        // Each case reads gearRatios at index gear+1, so the array needs at least seven entries;
        // for gear 2 the ratio is gearRatios[3] * 3.7 with the default differential.
        switch (manuelGear)
        {
            // Reverse leaves maxSpeedForward at whatever the last shift set, which is 0 when
            // coming down from neutral.
            case -1:
                m_vehicleAudio.engine.wheelsToEngineRatio = gearRatios[0] * differentialRatio;
                m_vehicleAudio.simulatedGear              = -1;
                break;
            case 0:
                m_vehicle.maxSpeedForward                 = 0f;
                m_vehicleAudio.engine.wheelsToEngineRatio = gearRatios[1] * differentialRatio;
                m_vehicleAudio.simulatedGear              = 0;
                break;
            case 1:
                m_vehicle.maxSpeedForward                 = 14f;
                m_vehicleAudio.engine.wheelsToEngineRatio = gearRatios[2] * differentialRatio;
                m_vehicleAudio.simulatedGear              = 1;
                break;
            case 2:
                m_vehicle.maxSpeedForward                 = 26f;
                m_vehicleAudio.engine.wheelsToEngineRatio = gearRatios[3] * differentialRatio;
                m_vehicleAudio.simulatedGear              = 2;
                break;
            case 3:
                m_vehicle.maxSpeedForward                 = 40f;
                m_vehicleAudio.engine.wheelsToEngineRatio = gearRatios[4] * differentialRatio;
                m_vehicleAudio.simulatedGear              = 3;
                break;
            case 4:
                m_vehicle.maxSpeedForward                 = 52f;
                m_vehicleAudio.engine.wheelsToEngineRatio = gearRatios[5] * differentialRatio;
                m_vehicleAudio.simulatedGear              = 4;
                break;
            case 5:
                m_vehicle.maxSpeedForward                 = 64f;
                m_vehicleAudio.engine.wheelsToEngineRatio = gearRatios[6] * differentialRatio;
                m_vehicleAudio.simulatedGear              = 5;
                break;

        }
        lastGearValue = manuelGear;
        
        Debug.Log("max speed: " + m_vehicle.maxSpeedForward);

    }
    public void ShiftUp()
    {
        manuelGear++;
        if (manuelGear > 5) manuelGear = 5;
        SimulateShift();
        Debug.Log("gearBox shift UP: " + manuelGear);
    }
    public void ShiftDown()
    {
        manuelGear--;
        if (manuelGear < -1) manuelGear = -1;
        SimulateShift();
        // Braking only applies when landing in a forward gear, not in neutral or reverse.
        if (manuelGear is not -1 and not 0)
        {
            StartCoroutine(SlowDownCar());
        }
    }
    IEnumerator SlowDownCar()
    {
        // The loop has no yield, so resistance rises within a single frame, from 0.05 to about
        // 0.22 in roughly seventeen steps.
        while (m_vehicle.rollingResistance < 0.22f)
        {
            m_vehicle.rollingResistance += 0.01f;
        }

        yield return new WaitForSeconds(1);
        // After one second resistance is set to 0.05 whatever its value was before the shift.
        m_vehicle.rollingResistance = 0.05f;
    }
}
