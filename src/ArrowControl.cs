/*
 * Turns the public static arrow flags into steering on the scene's vehicle input. A held left or
 * right arrow ramps steer toward -1 or 1 at 3 units per second. After release, the matching second
 * flag ramps it back to 0.
 */
using UnityEngine;
using BRIDAVEX;

public class ArrowControl : MonoBehaviour
{
    private BRIDAVEX.VehicleStandardInput vehicleInput;
    public static bool right = false;
    public static bool right2 = false;
    public static bool left = false;
    public static bool left2 = false;

    private void Start()
    {
        right = false;
        left = false;

        vehicleInput = FindObjectOfType<BRIDAVEX.VehicleStandardInput>();
    }

    private void Update()
    {
        if (vehicleInput == null)
        {
            return;
        }

        if (left)
        {
            // A held arrow ends the other one's return, so the two never move the steer together.
            right2 = false;
            // At 3 per second, steer goes from 0 to full lock at -1 in about a third of a second.
            vehicleInput.steer -= Time.deltaTime * 3;

            if (vehicleInput.steer < -1)
            {
                vehicleInput.steer = -1;
            }
        }
        else if (!left && left2 && !right)
        {
            vehicleInput.steer += Time.deltaTime * 3;

            // Passing 0 snaps steer to centre and clears left2, which ends the return.
            if (vehicleInput.steer > 0)
            {
                vehicleInput.steer = 0;
                left2 = false;
            }
        }

        if (right)
        {
            left2 = false;
            vehicleInput.steer += Time.deltaTime * 3;

            if (vehicleInput.steer > 1)
            {
                vehicleInput.steer = 1;
            }
        }
        else if (!right && right2)
        {
            vehicleInput.steer -= Time.deltaTime * 3;

            if (vehicleInput.steer < 0)
            {
                vehicleInput.steer = 0;
                right2 = false;
            }
        }
    }
}
