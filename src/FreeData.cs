using UnityEngine;

/// <summary>
/// Free-roam layouts: challenge and money spots, and the barrel, exploding-barrel and red-green
/// challenges with their objects.
/// </summary>
[CreateAssetMenu(menuName = "galmelin/Free Data")]
public class FreeData : ScriptableObject
{
    public GameObject challengePos;
    public GameObject[] challenges;
    public GameObject moneyPos;
    public GameObject money;
    public GameObject[] barrelLevels;
    public GameObject barrel;
    public GameObject[] barrelExplodeLevels;
    public GameObject barrelExplode;
    public GameObject[] redGreenLevels;
    public GameObject redObject;
    public GameObject greenObject;
}
