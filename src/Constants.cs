/// <summary>
/// Tags and save file names shared by the scripts.
/// </summary>
public static class Constants
{
    public const string PLAYER_TAG = "Player";
    public const string OBSTACLE_TAG = "Obstacle";
    public const string ENCODE_PASSWORD = "garage-save-2.7";
    public const string CAR_DATA_FILE = "carData";
    public const string GAME_DATA_FILE = "gameData";
}
