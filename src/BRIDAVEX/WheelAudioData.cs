namespace BRIDAVEX
{
    /// <summary>
    /// What VehicleAudio remembers of a wheel between physics steps.
    /// </summary>
    public class WheelAudioData
    {
        public float lastDownforce;
        public float lastWheelBumpTime;
    }
}
