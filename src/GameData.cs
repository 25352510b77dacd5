/// <summary>
/// The player's progress as SaveManager saves it.
/// </summary>
[System.Serializable]
public class GameData
{
    public byte ownedCarIndex;
    public int playerMoney;
    public int unlockedParking;
    public int unlockedCheckpoint;
    public int unlockedNight;
    public int unlockedTraffic;
    public bool isRemovedAds;
}
