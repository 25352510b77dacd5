using UnityEngine;

[CreateAssetMenu(menuName = "galmelin/Checkpoint Data")]
public class CheckpointData : ScriptableObject
{
    /// <summary>
    /// Ramps shared by the checkpoint and free-drive maps.
    /// </summary>
    public GameObject cpRamps;
    public Levels[] levels;
    public GameObject checkpointObject;
}
