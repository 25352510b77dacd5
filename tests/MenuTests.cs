/*
 * Drives the main menu as a player would, through Do command strings (click, key, wait, slide,
 * type, load), then checks menu state numbers, save data, PlayerPrefs, counted sound one-shots and
 * opened URLs. Each test gets a fresh save folder from the Play constructor, which has already
 * started the game once. Calls to Host.Start inside a test start the game again on that same
 * folder, so assertions after them check what was persisted rather than what is held in memory.
 * Tests run one at a time, because they share static state such as Application.openedUrls,
 * environment variables and the singletons read by the helpers.
 */
using System.Linq;
using FancyScrollView;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Numeric state of the main menu; 0 is the main screen and -1 the quit pop-up, and the panel
    /// tests pair each other number with the panel it shows.
    /// </summary>
    static int Menu => MainMenu.instance.currentMenu;
    static CarDataSlots Slot(int car) => SaveManager.instance.carDatas.carDataSlots[car];
    /// <summary>
    /// The n0 format adds group separators and drops decimals in the current culture, so 100000
    /// becomes "100,000" under en-US, matching how the buy texts are written.
    /// </summary>
    static string Money(int n) => string.Format("{0:n0}", n);
    /// <summary>
    /// Counts one-shots on the effects source whose clip has this name; the count grows over the
    /// whole test, so expected values are running totals.
    /// </summary>
    static int Sounds(string clip) => SoundManager.instance.sfxSource.oneShots.Count(c => c.name == clip);
    /// <summary>
    /// Returns the first child under the named slot of the car now shown in the garage; it is used
    /// for the front-right wheel and for the spoiler slot alike.
    /// </summary>
    static GameObject WheelOn(string slot) => Garage.instance.cars[Garage.instance.carIndex].transform.Find(slot).GetChild(0).gameObject;

    [Fact]
    public void PanelsOpenAndCloseByTheMenuState()
    {
        // Each tuple holds the button that opens a panel, the panel's object name and the menu
        // state expected while it is open.
        foreach (var (open, panel, state) in new[] { ("Info", "InfoPanel", 1), ("Settings", "SettingsPanel", 2), ("StartGame", "ModePanel", 4), ("Gift", "GiftPanel", 22) })
        {
            Do("click " + open, "wait 0.5");
            Assert.True(Active(panel));
            Assert.Equal(state, Menu);
            // The gift panel is closed through its own Back button; the others are closed with
            // Escape.
            Do(open == "Gift" ? "click GiftPanel/Back" : "key Escape", "wait 0.5");
            Assert.False(Active(panel));
            Assert.Equal(0, Menu);
        }
        Do("click OpenGarage", "wait 0.5");
        Assert.True(Active("GarageMain"));
        Assert.False(Active("Main"));
        Do("click Back", "wait 0.5");
        Assert.True(Active("Main"));
        // Ten clicks and Escape presses come before this point, so the bound expects a button
        // sound for each of them.
        Assert.True(Sounds("button") >= 10);

        // Escape on the main screen opens the quit pop-up instead of closing anything, which puts
        // the menu into state -1.
        Do("key Escape", "wait 0.5");
        Assert.True(Active("QuitPopUp"));
        Assert.Equal(-1, Menu);
        Do("click Cancel", "wait 0.5");
        Assert.False(Active("QuitPopUp"));
        Assert.Equal(0, Menu);
        Do("key Escape", "wait 0.5", "click QuitGame");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void CarsWrapAndALockedOneIsBoughtOnlyWithEnoughMoney()
    {
        // From car 0, PreviousCar wraps round to the last car, index 5. Two NextCar clicks then go
        // 5 to 0 to 1.
        Do("click OpenGarage", "wait 0.5", "click PreviousCar");
        Assert.Equal(5, Garage.instance.carIndex);
        Assert.Equal(Money(100000), Get<Text>("BuyCarText").text);
        Do("click NextCar", "click NextCar");
        Assert.Equal(1, Garage.instance.carIndex);

        // A fresh save starts with no money, so buying car 1 opens the not-enough pop-up as state
        // 13. Closing it returns to garage state 3 and leaves the car locked.
        Do("click BuyCar", "wait 0.5");
        Assert.True(Active("NotEnough"));
        Assert.Equal(13, Menu);
        Do("click Close", "wait 0.5");
        Assert.False(Active("NotEnough"));
        Assert.Equal(3, Menu);
        Assert.False(Slot(1).isCarUnlocked);

        // 25000 minus the car's price leaves 5000, so car 1 costs 20000. The buy panel closes and
        // one purchase sound plays.
        SaveManager.instance.PlayerMoney = 25000;
        Do("click BuyCar");
        Assert.Equal(5000, SaveManager.instance.PlayerMoney);
        Assert.False(Active("BuyCarPanel"));
        Assert.Equal(1, Sounds("purchase"));
        // After the restart, the unlock, the owned car and the reduced money all come back from
        // disk.
        Host.Start();
        Assert.True(Slot(1).isCarUnlocked);
        Assert.Equal(1, SaveManager.instance.OwnedCarIndex);
        Assert.Equal(5000, SaveManager.instance.PlayerMoney);
    }

    [Fact]
    public void PartsShowTheirLocksAndAreBoughtOrPutOn()
    {
        // Wheel 3 costs 3000, so 10000 drops to 7000 once it is bought.
        SaveManager.instance.PlayerMoney = 10000;
        Do("click OpenGarage", "wait 0.5", "click Wheels", "wait 0.5");
        // On a fresh save, every wheel lock object is shown.
        Assert.All(UIManager.instance.locksWheel, l => Assert.True(l.activeSelf));

        // Clicking a locked wheel previews it on the car straight away and opens the Buy panel
        // with its price.
        Do("click Wheel3");
        Assert.Equal("Wheel3(Clone)", WheelOn("FR").name);
        Assert.True(Active("Buy"));
        Assert.Equal(Money(3000), Get<Text>("BuyText").text);
        Do("click BuyGarageObject");
        Assert.Equal(7000, SaveManager.instance.PlayerMoney);
        Assert.True(Slot(0).wheels[3]);
        Assert.Equal(3, Slot(0).wheelIndex);
        Assert.Equal(1, Sounds("purchase"));
        Assert.False(UIManager.instance.locksWheel[2].activeSelf);

        // Switching cars and coming back hides the Buy panel even though Wheel5 was being
        // previewed; it returns only after Wheel5 is clicked again.
        Do("click Wheel5", "click NextCar", "click PreviousCar");
        Assert.False(Active("Buy"));
        Do("click Wheel5");
        Assert.True(Active("Buy"));
        // Leaving the wheels panel puts the equipped wheel back in place of the unbought preview.
        Do("click Back", "wait 0.5");
        Assert.Equal("Wheel3(Clone)", WheelOn("FR").name);
        Assert.False(Active("Buy"));

        // Spoiler0 opens no Buy panel and is fitted to the car at once.
        Do("click Spoilers", "wait 0.5", "click Spoiler0");
        Assert.False(Active("Buy"));
        Assert.Equal("Spoiler0(Clone)", WheelOn("Spoiler").name);
        Do("click Back", "wait 0.5", "click Wheels", "wait 0.5", "click Wheel0", "click Back", "wait 0.5", "click Back", "wait 0.5");
        // After the restart, wheel 3 is still owned while Wheel0 is the equipped one, and money is
        // unchanged, so choosing Wheel0 cost nothing.
        Host.Start();
        Assert.True(Slot(0).wheels[3]);
        Assert.Equal(0, Slot(0).wheelIndex);
        Assert.Equal(7000, SaveManager.instance.PlayerMoney);
    }

    [Fact]
    public void SlidersTuneTheMenuCarAndNamesAreKeptPerCar()
    {
        // The MenuCar of car 0 is fetched before the garage opens and is used to check what the
        // sliders do to its wheel colliders.
        var car = Garage.instance.cars[0].GetComponent<MenuCar>();
        Do("click OpenGarage", "wait 0.5", "click Camber", "wait 0.5", "slide CamberSlider 5");
        // Camber 5 turns wheel 0 to z = 5 and wheel 3 to 355, which is -5 wrapped into 0–360, so
        // the two wheels tilt in mirror. The checks use 2-digit precision.
        Assert.Equal(5f, car.wc[0].transform.eulerAngles.z, 2);
        Assert.Equal(355f, car.wc[3].transform.eulerAngles.z, 2);
        Assert.Equal(5f, Slot(0).camber);
        Do("click Back", "wait 0.5", "click Suspension", "wait 0.5", "slide SuspensionFrontSlider 0.2", "slide SuspensionBackSlider 0.4");
        // The front slider sets wheel 1's suspension distance and the back slider sets wheel 2's;
        // only the back value is checked in the car slot.
        Assert.Equal(0.2f, car.wc[1].suspensionDistance);
        Assert.Equal(0.4f, car.wc[2].suspensionDistance);
        Assert.Equal(0.4f, Slot(0).suspensionBack);

        Do("click Back", "wait 0.5", "click Plate", "wait 0.5", "type PlateInput 34 ABC 12", "click SetPlate");
        Do("click Back", "wait 0.5", "click WindowText", "wait 0.5", "type WindowTextInput FAST", "click SetWindowText");
        Assert.Equal("FAST", car.windowText.text);
        // Plates are stored in PlayerPrefs under a key built from the car index, so car 1 has no
        // key yet.
        Assert.Equal("34 ABC 12", PlayerPrefs.GetString("plate0"));
        Assert.False(PlayerPrefs.HasKey("plate1"));
        // Car 1 is unlocked directly in its slot, so NextCar can select it and its plate and
        // window text can be edited.
        Slot(1).isCarUnlocked = true;
        Do("click Back", "wait 0.5", "click NextCar", "click Plate", "wait 0.5", "type PlateInput 06 XY 7", "click SetPlate");
        Do("click Back", "wait 0.5", "click WindowText", "wait 0.5", "type WindowTextInput SLOW", "click SetWindowText");
        Host.Start();
        Do("click OpenGarage", "wait 0.5", "click NextCar");
        // After the restart, each of the first two cars shows the plate and window text that were
        // set for it.
        Assert.Equal(new[] { ("34 ABC 12", "FAST"), ("06 XY 7", "SLOW") }, Garage.instance.cars.Take(2).Select(c => (c.GetComponent<MenuCar>().plateText.text, c.GetComponent<MenuCar>().windowText.text)));
    }

    [Fact]
    public void SettingsToggleSoundCycleControlsAndLanguages()
    {
        var sound = SoundManager.instance;
        Assert.True(sound.musicSource.isPlaying);
        // One click each stops the music, mutes the effects source and switches the music icon to
        // its "off" sprite.
        Do("click Settings", "wait 0.5", "click MusicToggle", "click SoundToggle");
        Assert.False(sound.musicSource.isPlaying);
        Assert.True(sound.sfxSource.mute);
        Assert.Equal("off", UIManager.instance.musicImg.sprite.name);

        Do("click Control");
        Assert.Equal("Tilt", UIManager.instance.controlText.text);
        // The second Control click stores control mode 2. Two Language clicks select German, and
        // the control label is then shown translated.
        Do("click Control", "click Language", "click Language");
        Assert.Equal(2, PlayerPrefs.GetInt("control"));
        Assert.Equal("Deutsch", UIManager.instance.languageText.text);
        Assert.Equal("Pfeile", UIManager.instance.controlText.text);

        Host.Start();
        Assert.False(SoundManager.instance.musicSource.isPlaying);
        Assert.True(SoundManager.instance.sfxSource.mute);
        Assert.Equal("Pfeile", UIManager.instance.controlText.text);

        // After starting menu music and fading it, 2.5 seconds are enough for the volume to reach
        // zero.
        SoundManager.instance.MenuMusic();
        SoundManager.instance.FadeMusic();
        Do("wait 2.5");
        Assert.True(SoundManager.instance.musicSource.volume <= 0);
    }

    [Fact]
    public void SystemLanguagePicksTheFirstLanguageOnlyOnce()
    {
        // The system language is static and shared by every test, so it is put back in the finally
        // block.
        var system = Application.systemLanguage;
        try
        {
            // Deleting the prefs file in the data folder makes the next start a first start, and
            // only then is the language taken from the system.
            System.IO.File.Delete(System.IO.Path.Combine(data, "playerprefs.json"));
            Application.systemLanguage = SystemLanguage.Turkish;
            Host.Start();
            Assert.Equal("Turkce", UIManager.instance.languageText.text);
            // The second start keeps Turkish despite the German system language, because the first
            // choice was saved.
            Application.systemLanguage = SystemLanguage.German;
            Host.Start();
            Assert.Equal("Turkce", UIManager.instance.languageText.text);
        }
        finally
        {
            Application.systemLanguage = system;
        }
    }

    [Fact]
    public void ProgressSurvivesARestartAndAFirstStartGivesTheDefaults()
    {
        var save = SaveManager.instance;
        // Defaults of a fresh save: no money, car 0, and level 1 open in each mode.
        Assert.Equal((0, 0, 1, 1, 1, 1), (save.PlayerMoney, save.OwnedCarIndex, save.UnlockedParking, save.UnlockedCheckpoint, save.UnlockedNight, save.UnlockedTraffic));
        save.PlayerMoney = 500;
        save.UnlockedParking = 7;
        save.UnlockedTraffic = 4;
        save.OwnedCarIndex = 2;
        Slot(2).isCarUnlocked = true;
        Slot(2).spoilers[4] = true;
        Slot(2).spoilerIndex = 4;
        // Game data and car slots are saved by separate calls, and both are needed for the restart
        // to see every change.
        save.SaveGameData();
        save.SaveCars();

        Host.Start();

        save = SaveManager.instance;
        Assert.Equal((500, 2, 7, 4), (save.PlayerMoney, save.OwnedCarIndex, save.UnlockedParking, save.UnlockedTraffic));
        Assert.True(Slot(2).spoilers[4]);
        Assert.Equal(4, Slot(2).spoilerIndex);
        Assert.Equal("MenuCar2", Garage.instance.cars.Single(c => c.activeSelf).name);
        // Two PreviousCar clicks from car 2 reach car 0, which is unlocked by default. Leaving the
        // garage makes car 0 the owned car, and the restart confirms it.
        Do("click OpenGarage", "wait 0.5", "click PreviousCar", "click PreviousCar", "click Back", "wait 0.5");
        Host.Start();
        Assert.Equal(0, SaveManager.instance.OwnedCarIndex);
    }

    [Fact]
    public void SavedLevelsBelowOneOpenTheFirstAndALockedCarKeepsItsParts()
    {
        // Night is saved as 0 and traffic as -3; after the restart both read as 1.
        SaveManager.instance.UnlockedNight = 0;
        SaveManager.instance.UnlockedTraffic = -3;
        SaveManager.instance.SaveGameData();
        // Car 4 is still locked here, and after the restart its spoiler index reads 0 rather than
        // the saved 6.
        Slot(4).spoilerIndex = 6;
        SaveManager.instance.SaveCars();

        Host.Start();

        Assert.Equal(1, SaveManager.instance.UnlockedNight);
        Assert.Equal(1, SaveManager.instance.UnlockedTraffic);
        Assert.Equal(0, Slot(4).spoilerIndex);
    }

    [Fact]
    public void EachRewardOpensItsLinkAndPaysOnceAfterADelay()
    {
        // At 1 second after the Rate click nothing has been paid; at 1.6 seconds the 8000 reward
        // has arrived and the icon shows a tick.
        Do("click Gift", "wait 0.5", "click Rate", "wait 1");
        Assert.Equal(0, SaveManager.instance.PlayerMoney);
        Do("wait 0.6");
        Assert.Equal(8000, SaveManager.instance.PlayerMoney);
        var icon = Host.Find("Rate/Icon");
        Assert.Equal("tick", icon.GetComponent<Image>().sprite.name);
        Assert.False(icon.transform.GetChild(0).gameObject.activeSelf);

        // Money reaches 24000: 8000 from the first Rate plus 16000 from the other clicks. Rate
        // opens its store link a second time.
        Do("click Rate", "wait 2", "click Instagram", "wait 2", "click Youtube", "wait 2");
        Assert.Equal(24000, SaveManager.instance.PlayerMoney);
        Assert.Equal(new[] { "market://details?id=com.example.carparkinggame", "market://details?id=com.example.carparkinggame", LinkFromWeb.instagram, LinkFromWeb.youtube }, Application.openedUrls);

        // After the restart, YouTube still shows its tick and pays nothing more.
        Host.Start();
        Do("click Gift", "wait 0.5", "click Youtube", "wait 2");
        Assert.Equal("tick", Host.Find("Youtube/Icon").GetComponent<Image>().sprite.name);
        Assert.Equal(24000, SaveManager.instance.PlayerMoney);
    }

    [Fact]
    public void LinksComeFromTheServedFileAndStayBuiltInOnAnError()
    {
        // Handle to the private static cache flag; it is reset in the finally block so that later
        // starts fetch links again.
        var cached = typeof(LinkFromWeb).GetField("isCached", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var (youtube, instagram) = (LinkFromWeb.youtube, LinkFromWeb.instagram);
        var listener = new System.Net.HttpListener();
        // Derives a port from the process id in the range 20000–39999; process 12345 gives 32345.
        int port = 20000 + System.Environment.ProcessId % 20000;
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // A background server answers /links.json with the JSON body and every other path with 404
        // "missing".
        var serve = System.Threading.Tasks.Task.Run(() =>
        {
            while (listener.IsListening)
            {
                // This call blocks until a request comes in; stopping the listener in the finally
                // block makes it throw, which ends the task.
                var context = listener.GetContext();
                bool found = context.Request.Url.AbsolutePath == "/links.json";
                context.Response.StatusCode = found ? 200 : 404;
                var body = System.Text.Encoding.UTF8.GetBytes(found ? "{\"facebook\":\"https://fb.test/a\",\"youtube\":\"https://yt.test/b\",\"instagram\":\"https://ig.test/c\"}" : "missing");
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        });
        try
        {
            // The missing file returns 404, so Facebook keeps its built-in link and YouTube keeps
            // the saved value.
            System.Environment.SetEnvironmentVariable("CARGAME_LINKS_URL", $"http://127.0.0.1:{port}/missing.json");
            Host.Start();
            Do("click Info", "wait 0.5", "click Facebook", "click Youtube");
            Assert.Equal(new[] { "https://www.facebook.com/examplestudio", youtube }, Application.openedUrls);

            // With no network reachable, the valid URL is not used and the YouTube link stays
            // unchanged.
            Application.internetReachability = NetworkReachability.NotReachable;
            System.Environment.SetEnvironmentVariable("CARGAME_LINKS_URL", $"http://127.0.0.1:{port}/links.json");
            Host.Start();
            Assert.Equal(youtube, LinkFromWeb.youtube);

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Host.Start();
            // The list is cleared so that only this round's clicks are compared. MoreGames opens a
            // store link that is not taken from the served file.
            Application.openedUrls.Clear();
            Do("click Info", "wait 0.5", "click Facebook", "click Youtube", "click Instagram", "click MoreGames");
            Assert.Equal(new[] { "https://fb.test/a", "https://yt.test/b", "https://ig.test/c", "https://play.google.com/store/apps/developer?id=Example+Studio" }, Application.openedUrls);
        }
        finally
        {
            listener.Stop();
            System.Environment.SetEnvironmentVariable("CARGAME_LINKS_URL", null);
            (LinkFromWeb.youtube, LinkFromWeb.instagram) = (youtube, instagram);
            cached.SetValue(null, false);
        }
    }

    [Fact]
    public void ListsShowTheirLevelsAndEachModeStartsItsScene()
    {
        // With 5 parking levels unlocked, the list centres on cell 4; night and traffic are left
        // at their default and centre on cell 0.
        SaveManager.instance.UnlockedParking = 5;
        foreach (var (mode, list, count, selected, cell, scene, type) in new[]
        {
            ("Parking", "ParkingLevels", 90, 4, "7", "ParkingLevel7(Clone)", GameMode.GameType.parking),
            ("Night", "NightLevels", 15, 0, "3", "NightLevel3(Clone)", GameMode.GameType.night),
            ("Traffic", "TrafficLevels", 25, 0, "2", "TrafficLevel2(Clone)", GameMode.GameType.traffic),
        })
        {
            Do("load MainMenu", "click StartGame", "wait 0.5", "click " + mode, "wait 1.5");
            var view = Get<ScrollView>(list + "/ScrollView");
            var content = view.transform.Find("Content");
            Assert.Equal(count, content.childCount);
            // Cell i sits at (i - selected) × 160, so in the parking list cell 0 is at -640 and
            // cell 4 at 0.
            Assert.Equal(Enumerable.Range(0, count).Select(i => (i - selected) * 160f), Enumerable.Range(0, count).Select(i => content.GetChild(i).localPosition.x));
            Do("click " + cell, "wait 0.1");
            // Clicking a cell sets the game type and the selected level to the cell's number, and
            // the matching level object is built.
            Assert.Equal((type, int.Parse(cell)), (GameMode.gameType, SaveManager.instance.selectedLevel));
            Assert.True(Active(scene));
        }
        // These modes start directly from the mode panel without a level list.
        foreach (var (mode, built, type) in new[] { ("Checkpoint", "CheckpointLevel1(Clone)", GameMode.GameType.checkpoint), ("FreeDrive", "CityMap(Clone)", GameMode.GameType.free), ("Drift", "DriftUI", GameMode.GameType.TimeAttackDrift), ("FreeRoam", "InstantiateFree", GameMode.GameType.freeRoam) })
        {
            Do("load MainMenu", "click StartGame", "wait 0.5", "click " + mode, "wait 0.1");
            Assert.Equal(type, GameMode.gameType);
            Assert.True(Active(built));
        }
    }
}

/// <summary>
/// Further menu rules: not-enough money while buying a part, a car without a spoiler panel, and the
/// starting checkpoint route.
/// </summary>
public class MenuRuleTests : Play
{
    [Fact]
    public void APartWithoutMoneyReturnsToItsPanelAndCarThreeHasNoSpoilerPanel()
    {
        // With no money, a sticker purchase opens the not-enough pop-up as state 14. Closing it
        // returns to the parts panel, state 7, with Buy still shown.
        Do("click OpenGarage", "wait 0.5", "click Stickers", "wait 0.5", "click Sticker4", "click BuyGarageObject", "wait 0.5");
        Assert.Equal(14, MainMenu.instance.currentMenu);
        Assert.False(SaveManager.instance.carDatas.carDataSlots[0].stickers[4]);
        Do("click Close", "wait 0.5");
        Assert.Equal(7, MainMenu.instance.currentMenu);
        Assert.True(Active("Buy"));

        SaveManager.instance.carDatas.carDataSlots[3].isCarUnlocked = true;
        // Three NextCar clicks from car 0 reach car 3, which becomes the owned car at once. Its
        // Spoilers button leaves the menu in garage state 3 and no spoiler panel opens.
        Do("click Back", "wait 0.5", "click NextCar", "click NextCar", "click NextCar", "click Spoilers", "wait 0.5");
        Assert.Equal(3, MainMenu.instance.currentMenu);
        Assert.False(Active("SpoilersPanel"));
        Assert.Equal(3, SaveManager.instance.OwnedCarIndex);
    }

    [Fact]
    public void CheckpointStartsAtTheLastUnlockedRoute()
    {
        // With checkpoint set to 4, starting the mode builds route 4 rather than the first one.
        SaveManager.instance.UnlockedCheckpoint = 4;
        Do("click StartGame", "wait 0.5", "click Checkpoint", "wait 0.1");
        Assert.True(Active("CheckpointLevel4(Clone)"));
    }
}
