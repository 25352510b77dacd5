/*
 * Drives the main menu as a state machine keyed by the integer currentMenu. Each public button
 * handler animates its panel in through Utilities, sometimes moves the camera to one of the
 * transforms, records a menu code and plays the button sound. BackAll, called for the Escape key,
 * switches on that code to the private Back method that reverses the step. Garage sub-panels
 * refresh item locks through SaveManager for Garage.instance.carIndex on entry and restore the car
 * on exit. Level and mode handlers end in LoadGame, which stores the chosen type and level before
 * loading the scene.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public static MainMenu instance;

    public GameObject mainCamera;
    public GameObject versionCanvas;
    public GameObject carShadow;
    
    [Space(5)]
    [Header("Camera Transforms")]
    public Transform lookAt;
    public Transform back;
    public Transform side;
    public Transform front;
    public Transform cross;
    /// <summary>
    /// Code of the screen now open, switched on by BackAll and StartLevel: -1 quit dialog, 0 main,
    /// 1 info, 2 settings, 3 garage root, 4 mode list, 5 to 11, 19, 20 and 23 garage sub-panels,
    /// 12, 18 and 24 level lists, 13 and 14 the car and object not-enough pop-ups, 21 closed by
    /// BackAppVersion, 22 gift, 100 after OpenMulti.
    /// </summary>
    [HideInInspector]
    public int currentMenu;

    /// <summary>
    /// Screen to return to from the gift panel or the object pop-up; within this class only Gift
    /// writes it.
    /// </summary>
    [HideInInspector]
    public int oldMenu;

    float appVersion = 2.7f;

    GameObject popUpVersion;

    /// <summary>
    /// Keeps the first instance as the singleton; any later copy destroys its own GameObject
    /// together with every component on it.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
         
    void Start()
    {
        currentMenu = 0;

        // Caps rendering at 30 frames per second; the setting is global, so it stays in force in
        // scenes loaded afterwards unless something sets it again.
        Application.targetFrameRate = 30;
    }

    void Update()
    {
        // Unity also reports the Android back button as Escape, so both step back one screen
        // through BackAll.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackAll();
        }
    }

    void LateUpdate()
    {
        // LateUpdate runs after every Update of the frame, so the camera is re-aimed at lookAt
        // after anything that moved it during the frame.
        mainCamera.transform.LookAt(lookAt);
    }

    public void Info()
    {
        Utilities.ScaleUp(UIManager.instance.info);

        // Info and Settings share whiteBack_0. Pop-ups that can open over another screen (quit,
        // gift, not-enough) use whiteBack_1, so closing one of them fades only its own layer and
        // leaves the screen below as it was.
        Utilities.FadeInImage(UIManager.instance.whiteBack_0);

        currentMenu = 1;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Settings()
    {
        Utilities.ScaleUp(UIManager.instance.settings);

        Utilities.FadeInImage(UIManager.instance.whiteBack_0);

        currentMenu = 2;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void OpenGarage()
    {
        // Arrow offsets come in two sets: -60/60 for the garage root (here and in every sub-panel
        // Back method), and 150/-150 for entering a sub-panel and for leaving the garage. Keep
        // both sets paired when changing either.
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.main);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);




        currentMenu = 3;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void StartGame()
    {
        // Opens the mode list over blackBack_0 and sets code 4, which the level-list Back methods
        // also return to.
        Utilities.ScaleUp(UIManager.instance.modeMain);

        Utilities.FadeInImage(UIManager.instance.blackBack_0);



        currentMenu = 4;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void ShowQuit()
    {
        Utilities.ScaleUp(UIManager.instance.quit);

        Utilities.FadeInImage(UIManager.instance.whiteBack_1);




        // ShowQuit and CloseQuit play no sound themselves. When they are reached through Escape,
        // BackAll plays it after the switch, while the quit dialog's cancel button calls CloseQuit
        // with no sound.
        currentMenu = -1;
    }

    public void CloseQuit()
    {
        Utilities.ScaleDown(UIManager.instance.quit);

        Utilities.FadeOutImage(UIManager.instance.whiteBack_1);




        currentMenu = 0;
    }

    /// <summary>
    /// Puts buyCar back on screen and always returns to the garage root (3), whatever oldMenu
    /// holds.
    /// </summary>
    public void CloseCarPopUp()
    {
        Utilities.ScaleDown(UIManager.instance.notEnough);

        UIManager.instance.buyCar.SetActive(true);

        Utilities.FadeOutImage(UIManager.instance.whiteBack_1);

        currentMenu = 3;
    }

    public void CloseObjectPopUp()
    {
        Utilities.ScaleDown(UIManager.instance.notEnough);

        UIManager.instance.buy.SetActive(true);
 
        Utilities.FadeOutImage(UIManager.instance.whiteBack_1);

        // Unlike CloseCarPopUp, this returns to oldMenu, the code saved before the gift or pop-up
        // opened.
        currentMenu = oldMenu;
    }

    public void Gift()
    {
        Utilities.ScaleUp(UIManager.instance.gift);

        Utilities.FadeInImage(UIManager.instance.whiteBack_1);

        // Saves the current code before overwriting it, so BackGift and CloseObjectPopUp can
        // restore it.
        oldMenu = currentMenu;

        currentMenu = 22;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void OpenMulti()
    {
        // Only fades in the backdrop and sets 100. BackAll has no case for 100, so Escape there
        // just plays the button sound.
        Utilities.FadeInImage(UIManager.instance.whiteBack_0);

        currentMenu = 100;
    }

    public void Wheels()
    {
        // Each sub-panel handler keeps the same order: move the camera to a fixed viewpoint, swap
        // the panel in for garageMain, push the arrows aside, refresh that category's locks for
        // the selected car, then set its code and play the sound.
        Utilities.Move(mainCamera, side);
        Utilities.Scale(UIManager.instance.wheels, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        SaveManager.instance.UpdateWheelLocks(Garage.instance.carIndex);

        currentMenu = 5;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Spoilers()
    {
        // Car index 3 gets no spoiler panel. The call returns before any animation, code change or
        // sound, leaving the garage root active.
        if(Garage.instance.carIndex == 3)
        {
            return;
        }
        Utilities.Move(mainCamera, cross);
        Utilities.Scale(UIManager.instance.spoilers, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        SaveManager.instance.UpdateSpoilerLocks(Garage.instance.carIndex);

        currentMenu = 6;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Stickers()
    {
        Utilities.Move(mainCamera, back);
        Utilities.Scale(UIManager.instance.stickers, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        SaveManager.instance.UpdateStickerLocks(Garage.instance.carIndex);

        currentMenu = 7;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void CarColors()
    {
        Utilities.Move(mainCamera, side);
        Utilities.Scale(UIManager.instance.carColors, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        SaveManager.instance.UpdateCarColorLocks(Garage.instance.carIndex);

        currentMenu = 8;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Windows()
    {
        Utilities.Move(mainCamera, side);
        Utilities.Scale(UIManager.instance.windowColors, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        SaveManager.instance.UpdateWindowLocks(Garage.instance.carIndex);

        currentMenu = 9;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Camber()
    {
        // Unlike the item panels, this one refreshes no locks before opening; Suspension, Plate
        // and WindowText behave the same way.
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.camber, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        currentMenu = 10;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Suspension()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.suspension, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);
        
        currentMenu = 11;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Plate()
    {
        Utilities.Move(mainCamera, back);
        Utilities.Scale(UIManager.instance.plate, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        currentMenu = 19;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void Scoop()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.scoops, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        SaveManager.instance.UpdateScoopLocks(Garage.instance.carIndex);

        currentMenu = 20;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void WindowText()
    {
        Utilities.Move(mainCamera, back);
        Utilities.Scale(UIManager.instance.windowText, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        currentMenu = 23;

        
        SoundManager.instance.PlayButtonSound();
    }

    public void BackAll()
    {
        // Each code maps to the method that undoes the step that set it. Codes without a case (15
        // to 17, 100 or any other) lead only to the sound below. The sound is played here once, so
        // the private Back methods do not play it themselves.
        switch (currentMenu)
        {
            case -1:
                CloseQuit();
                break;
            // Escape on the main screen opens the quit dialog rather than leaving directly.
            case 0:
                ShowQuit();
                break;
            case 1:
                BackInfo();
                break;
            case 2:
                BackSettings();
                break;
            case 3:
                BackGarage();
                break;
            case 4:
                BackStart();
                break;
            case 5:
                BackWheels();
                break;
            case 6:
                BackSpoilers();
                break;
            case 7:
                BackStickers();
                break;
            case 8:
                BackCarColors();
                break;
            case 9:
                BackWindows();
                break;
            case 10:
                BackCamber();
                break;
            case 11:
                BackSuspension();
                break;
            case 12:
                BackParking();
                break;
            case 13:
                CloseCarPopUp();
                break;
            case 14:
                CloseObjectPopUp();
                break;
            case 18:
                BackNight();
                break;
            case 19:
                BackPlate();
                break;
            case 20:
                BackScoops();
                break;
            case 21:
                BackAppVersion();
                break;
            case 22:
                BackGift();
                break;
            case 23:
                BackWindowText();
                break;
            case 24:
                BackTraffic();
                break;
        }

        
        SoundManager.instance.PlayButtonSound();
    }

    void BackInfo()
    {
        Utilities.ScaleDown(UIManager.instance.info);
        Utilities.FadeOutImage(UIManager.instance.whiteBack_0);


        currentMenu = 0;
    }

    void BackSettings()
    {
        Utilities.ScaleDown(UIManager.instance.settings);
        Utilities.FadeOutImage(UIManager.instance.whiteBack_0);

        currentMenu = 0;
    }

    void BackGarage()
    {
        // Leaving the garage: Garage first updates the menu car, then both buy panels are hidden.
        // SaveManager then saves the cars and game data on every exit from the garage root.
        Garage.instance.UpdateCurrentCarAtMenu();

        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.main, UIManager.instance.garageMain);
        Utilities.MoveX(UIManager.instance.next, 150f);
        Utilities.MoveX(UIManager.instance.previous, -150f);

        if(UIManager.instance.buyCar.activeInHierarchy)
        {
            UIManager.instance.buyCar.SetActive(false);
        }
        DeactivateBuy();

        currentMenu = 0;

        SaveManager.instance.SaveCars();
        SaveManager.instance.SaveGameData();
    }

    void BackStart()
    {
        Utilities.ScaleDown(UIManager.instance.modeMain);

        Utilities.FadeOutImage(UIManager.instance.blackBack_0);

        currentMenu = 0;
    }

    void BackAppVersion()
    {
        Destroy(popUpVersion);
        Utilities.FadeOutImage(UIManager.instance.whiteBack_1);

        currentMenu = 0;
    }

    void BackGift()
    {
        Utilities.ScaleDown(UIManager.instance.gift);

        Utilities.FadeOutImage(UIManager.instance.whiteBack_1);

        currentMenu = oldMenu;
    }

    void BackWheels()
    {
        // Returns from a sub-panel to the garage root: the camera goes back to front, garageMain
        // is swapped back in and the arrows go to -60/60. SetCurrentCarOnly then restores the car
        // and any open buy panel is hidden. The other sub-panel Back methods repeat this with
        // their own panel.
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.wheels);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackSpoilers()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.spoilers);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackStickers()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.stickers);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackCarColors()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.carColors);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackWindows()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.windowColors);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackCamber()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.camber);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackSuspension()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.suspension);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackPlate()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.plate);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackScoops()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.scoops);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    void BackWindowText()
    {
        Utilities.Move(mainCamera, front);
        Utilities.Scale(UIManager.instance.garageMain, UIManager.instance.windowText);
        Utilities.MoveX(UIManager.instance.next, -60f);
        Utilities.MoveX(UIManager.instance.previous, 60f);

        Garage.instance.SetCurrentCarOnly();
        DeactivateBuy();

        currentMenu = 3;
    }

    /// <summary>
    /// Checks activeInHierarchy. When a parent is already inactive, the panel's own active flag is
    /// left unchanged, and the panel shows again once that parent is active.
    /// </summary>
    void DeactivateBuy()
    {
        if(UIManager.instance.buy.activeInHierarchy)
        {
            UIManager.instance.buy.SetActive(false);
        }
    }

    void BackParking()
    {
        // A level list closes by scaling the mode list back up, hiding the list and returning to
        // code 4; OpenLevels does the reverse.
        Utilities.ScaleUp(UIManager.instance.modeMain);

        UIManager.instance.parkingLevels.SetActive(false);

        currentMenu = 4;
    }

    void BackNight()
    {
        Utilities.ScaleUp(UIManager.instance.modeMain);

        UIManager.instance.nightLevels.SetActive(false);

        currentMenu = 4;
    }

    void BackTraffic()
    {
        Utilities.ScaleUp(UIManager.instance.modeMain);

        UIManager.instance.trafficLevels.SetActive(false);

        currentMenu = 4;
    }

    /// <summary>
    /// Opens a level list from the mode menu; BackParking, BackNight and BackTraffic undo these.
    /// </summary>
    public void Parking()
    {
        OpenLevels(UIManager.instance.parkingLevels, 12);
    }

    public void Night()
    {
        OpenLevels(UIManager.instance.nightLevels, 18);
    }

    public void Traffic()
    {
        OpenLevels(UIManager.instance.trafficLevels, 24);
    }

    /// <summary>
    /// Scales the mode list down, shows the given list and stores its code. StartLevel later reads
    /// that code to pick the game type: 12 parking, 18 night, 24 traffic.
    /// </summary>
    void OpenLevels(GameObject levels, int menu)
    {
        Utilities.ScaleDown(UIManager.instance.modeMain);

        levels.SetActive(true);

        currentMenu = menu;

        SoundManager.instance.PlayButtonSound();
    }

    public void Checkpoint()
    {
        // Checkpoint mode starts at the level SaveManager reports as the unlocked checkpoint;
        // FreeDrive, Drift and FreeRoam always pass level 1.
        LoadGame(GameMode.GameType.checkpoint, SaveManager.instance.UnlockedCheckpoint);
    }

    public void FreeDrive()
    {
        LoadGame(GameMode.GameType.free, 1);
    }

    public void Drift()
    {
        LoadGame(GameMode.GameType.TimeAttackDrift, 1);
    }

    public void FreeRoam()
    {
        LoadGame(GameMode.GameType.freeRoam, 1);
    }

    /// <summary>
    /// Starts a level of the list that is open, counting from 1.
    /// </summary>
    public void StartLevel(int level)
    {
        // Any other code, such as a level button pressed while no list is open, does nothing.
        if (currentMenu == 12)
            LoadGame(GameMode.GameType.parking, level);
        else if (currentMenu == 18)
            LoadGame(GameMode.GameType.night, level);
        else if (currentMenu == 24)
            LoadGame(GameMode.GameType.traffic, level);
    }

    /// <summary>
    /// The scene that builds each game type, indexed by GameMode.gameType.
    /// </summary>
    static readonly string[] gameScenes = { "Game", "Game", "Game", "Night", "Drift", "Traffic", "FreeRoam" };

    /// <summary>
    /// GameMode.gameType and selectedLevel are written before LoadScene, so they are in place when
    /// the next scene starts. The loading panel and music fade start before the switch. gameType
    /// has to be 0 to 6 to index gameScenes; otherwise the lookup throws after the loading panel is
    /// already shown.
    /// </summary>
    void LoadGame(int gameType, int level)
    {
        GameMode.gameType = gameType;
        SaveManager.instance.selectedLevel = level;
        UIManager.instance.loading.SetActive(true);

        SoundManager.instance.PlayButtonSound();
        SoundManager.instance.FadeMusic();

        SceneManager.LoadScene(gameScenes[gameType]);
    }
}
