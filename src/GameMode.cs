/// <summary>
/// The mode the menu started; the game scenes build themselves from it.
/// </summary>
public class GameMode
{
    public static int gameType;

    public static class GameType
    {
        public const int parking = 0;
        public const int checkpoint = 1;
        public const int free = 2;
        public const int night = 3;
        public const int TimeAttackDrift = 4;
        public const int traffic = 5;
        public const int freeRoam = 6;
    }
}
