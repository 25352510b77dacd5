/*
 * Asset holding the level lists: levels is indexed by the selected level minus one, and levelCars
 * by each LevelCar marker's name.
 */
using UnityEngine;

[System.Serializable]
public class Levels
{
    public string levelName;
    public float levelTime;
    [Space(5)]
    public GameObject levelPrefab;
    /// <summary>
    /// New entries default to 100.
    /// </summary>
    public int levelBonus = 100;
}

[System.Serializable]
public class LevelsTraffic
{
    public string levelName;
    public int levelMapIndex;
    [Space(5)]
    public GameObject levelPrefab;
    public int levelBonus = 100;
}

[CreateAssetMenu(menuName = "galmelin/LevelData")]
public class LevelData : ScriptableObject
{
    public GameObject[] levelCars;
    [Space(5)]
    public Levels[] levels;
    [Space(5)]
    public LevelsTraffic[] levelsTraffic;
}
