// Builds the main menu scene from code, as Unity would load it from its scene file.
using System;
using System.Linq;
using FancyScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Make;

static partial class Scenes
{
    static void MainMenuScene()
    {
        SaveManager();
        var sound = Add<SoundManager>(Go("SoundManager"));
        Add<AudioSource>(Go("Sfx", sound.gameObject));
        Add<AudioSource>(Go("Music", sound.gameObject));
        sound.soundMusic = new AudioClip { name = "music" };
        sound.soundButton = new AudioClip { name = "button" };
        sound.soundPurchase = new AudioClip { name = "purchase" };
        var settings = Add<Settings>(Go("Settings"));

        var menu = Add<MainMenu>(Go("MainMenu"));
        menu.mainCamera = At("Main Camera", null, 0, 2, -6);
        menu.versionCanvas = Go("VersionCanvas");
        menu.carShadow = Go("CarShadow");
        menu.lookAt = At("LookAt", null, 0, 0.5f, 0).transform;
        menu.back = At("Back", null, 0, 2, -6).transform;
        menu.side = At("Side", null, 6, 2, 0).transform;
        menu.front = At("Front", null, 0, 2, 6).transform;
        menu.cross = At("Cross", null, 4, 3, -4).transform;
        Add<Rotate>(Go("Turntable"));

        var links = Add<LinkFromWeb>(Go("LinkFromWeb"));
        var url = Environment.GetEnvironmentVariable("CARGAME_LINKS_URL");
        if (!string.IsNullOrEmpty(url)) links.jsonUrl = url;

        var garage = Add<Garage>(Go("Garage"));
        var parts = PartAssets();
        garage.wheelData = parts.wheels;
        garage.spoilerData = parts.spoilers;
        garage.scoopData = parts.scoops;
        garage.stickerData = parts.stickers;
        garage.carColorData = parts.carColors;
        garage.windowColorData = parts.windowColors;
        garage.coveringData = Asset<CoveringData>();
        garage.priceData = Asset<Prices>();
        garage.priceData.carPrices = new[] { 20000, 40000, 60000, 80000, 100000 };
        garage.priceData.wheels = Enumerable.Range(0, 13).Select(i => i * 1000).ToArray();
        garage.priceData.spoilers = garage.priceData.carColors = garage.priceData.stickers =
            garage.priceData.windows = garage.priceData.scoops = Enumerable.Range(0, 10).Select(i => i * 500).ToArray();
        garage.wheelTransforms = new[] { "FR", "FL", "RR", "RL" }.Select(n => Go("WheelSlot" + n, garage.gameObject)).ToArray();
        garage.spoilerTransform = Go("SpoilerSlot", garage.gameObject);
        garage.scoopTransform = Go("ScoopSlot", garage.gameObject);
        garage.cars = Enumerable.Range(0, 6).Select(i => MenuCar(i, garage.gameObject)).ToArray();

        var ui = Add<UIManager>(Ui("Canvas"));
        var canvas = ui.gameObject;
        ui.main = Ui("Main", canvas);
        ui.moneyText = Text("MoneyText", ui.main);
        Button("Info", ui.main, menu, "Info");
        Button("Settings", ui.main, menu, "Settings");
        Button("OpenGarage", ui.main, menu, "OpenGarage");
        var play = Button("StartGame", ui.main, menu, "StartGame");
        Add<ButtonAnim>(Text("Label", play.gameObject, "Play").gameObject).type = 0;
        var gift = Button("Gift", ui.main, menu, "Gift");
        Add<ButtonAnim>(Ui("Arrow", gift.gameObject)).type = 1;

        ui.info = Panel("InfoPanel", canvas);
        foreach (var call in new[] { "Facebook", "Youtube", "Instagram", "MoreGames" }) Button(call, ui.info, links, call);

        ui.settings = Panel("SettingsPanel", canvas);
        ui.musicImg = Button("MusicToggle", ui.settings, settings, "MusicToggle").GetComponent<Image>();
        ui.soundImg = Button("SoundToggle", ui.settings, settings, "SoundToggle").GetComponent<Image>();
        ui.controlImg = Button("Control", ui.settings, settings, "Control").GetComponent<Image>();
        ui.controlText = Text("ControlText", ui.controlImg.gameObject);
        ui.languageImg = Button("Language", ui.settings, settings, "Language").GetComponent<Image>();
        ui.languageText = Text("LanguageText", ui.languageImg.gameObject);
        ui.sprites = new[] { "on", "off", "english", "turkish", "german", "steering", "tilt", "arrow" }.Select(n => new Sprite { name = n }).ToArray();

        ui.next = Button("NextCar", canvas, garage, "NextCar").GetComponent<RectTransform>();
        ui.previous = Button("PreviousCar", canvas, garage, "PreviousCar").GetComponent<RectTransform>();
        ui.next.gameObject.SetActive(false);
        ui.previous.gameObject.SetActive(false);
        ui.garageMain = Panel("GarageMain", canvas);
        foreach (var call in new[] { "Wheels", "Spoilers", "Stickers", "CarColors", "Windows", "Camber", "Suspension", "Plate", "Scoop", "WindowText" })
            Button(call, ui.garageMain, menu, call);

        ui.wheels = Parts(ui, "WheelsPanel", 13, garage, "SelectWheel", "Wheel", out ui.locksWheel);
        ui.spoilers = Parts(ui, "SpoilersPanel", 10, garage, "SelectSpoiler", "Spoiler", out ui.locksSpoiler);
        ui.stickers = Parts(ui, "StickersPanel", 10, garage, "SelectSticker", "Sticker", out ui.locksSticker);
        ui.carColors = Parts(ui, "CarColorsPanel", 10, garage, "SelectCarColor", "CarColor", out ui.locksCarColor);
        ui.windowColors = Parts(ui, "WindowColorsPanel", 10, garage, "SelectWindowColor", "WindowColor", out ui.locksWindow);
        ui.scoops = Parts(ui, "ScoopsPanel", 10, garage, "SelectScoop", "Scoop", out ui.locksScoop);

        ui.camber = Panel("CamberPanel", canvas);
        ui.camberSlider = Slider("CamberSlider", ui.camber, garage, "SetCamber");
        ui.suspension = Panel("SuspensionPanel", canvas);
        ui.suspensionFrontSlider = Slider("SuspensionFrontSlider", ui.suspension, garage, "SetFrontSuspension");
        ui.suspensionBackSlider = Slider("SuspensionBackSlider", ui.suspension, garage, "SetBackSuspension");
        ui.plate = Panel("PlatePanel", canvas);
        ui.plateInput = Add<InputField>(Ui("PlateInput", ui.plate));
        Button("SetPlate", ui.plate, garage, "SetPlate");
        ui.windowText = Panel("WindowTextPanel", canvas);
        ui.windowTextInput = Add<InputField>(Ui("WindowTextInput", ui.windowText));
        Button("SetWindowText", ui.windowText, garage, "SetWindowText");

        ui.buy = Ui("Buy", canvas, false);
        ui.buyText = Text("BuyText", ui.buy);
        Button("BuyGarageObject", ui.buy, garage, "BuyGarageObject");
        ui.buyCar = Ui("BuyCarPanel", canvas, false);
        ui.buyCarText = Text("BuyCarText", ui.buyCar);
        Button("BuyCar", ui.buyCar, garage, "BuyCar");

        ui.modeMain = Panel("ModePanel", canvas);
        foreach (var call in new[] { "Parking", "Night", "Traffic", "Checkpoint", "FreeDrive", "Drift", "FreeRoam" }) Button(call, ui.modeMain, menu, call);
        ui.parkingLevels = LevelList<ScrollView, ScrollManager>("ParkingLevels", canvas);
        ui.nightLevels = LevelList<ScrollViewNight, ScrollManagerNight>("NightLevels", canvas);
        ui.trafficLevels = LevelList<ScrollViewTraffic, ScrollManagerTraffic>("TrafficLevels", canvas);

        ui.whiteBack_0 = Ui("WhiteBack_0", canvas, false).GetComponent<RectTransform>();
        ui.whiteBack_1 = Ui("WhiteBack_1", canvas, false).GetComponent<RectTransform>();
        ui.blackBack_0 = Ui("BlackBack_0", canvas, false).GetComponent<RectTransform>();
        foreach (var back in new[] { ui.whiteBack_0, ui.whiteBack_1, ui.blackBack_0 }) back.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        ui.loading = Ui("Loading", canvas, false);
        ui.loadingImg = ui.loading.GetComponent<Image>();
        Add<AlphaAnim>(Text("LoadingText", ui.loading, "Loading").gameObject);
        ui.notEnough = Ui("NotEnough", canvas, false);
        Add<PopUp>(ui.notEnough);
        Button("Close", ui.notEnough, null, null);
        Add<TextScale>(Text("Title", ui.notEnough, "Not enough money").gameObject);
        ui.quit = Ui("QuitPopUp", canvas, false);
        Add<PopUpQuit>(ui.quit);
        Button("Cancel", ui.quit, null, null);
        Button("QuitGame", ui.quit, null, null);
        ui.purchased = Ui("Purchased", canvas, false);

        ui.gift = Ui("GiftPanel", canvas, false);
        Add<Gift>(ui.gift).tickSprite = new Sprite { name = "tick" };
        foreach (var name in new[] { "Rate", "Instagram", "Youtube" })
        {
            var b = Button(name, ui.gift, null, null);
            Ui("Frame", b.gameObject);
            Text("Reward", Ui("Icon", b.gameObject), "+8000");
        }
        Button("Back", ui.gift, null, null);
    }

    static SaveManager SaveManager()
    {
        var save = Add<SaveManager>(Go("SaveManager"));
        save.carDatas = Asset<CarDatas>();
        save.carDatas.carDataSlots = Enumerable.Range(0, 6).Select(i => new CarDataSlots
        {
            isCarUnlocked = i == 0,
            suspensionFront = 0.3f,
            suspensionBack = 0.3f,
            wheels = new bool[13],
            spoilers = new bool[10],
            carColor = new bool[10],
            stickers = new bool[10],
            windows = new bool[10],
            scoops = new bool[10]
        }).ToArray();
        foreach (var s in save.carDatas.carDataSlots)
            s.wheels[0] = s.spoilers[0] = s.carColor[0] = s.stickers[0] = s.windows[0] = s.scoops[0] = true;
        return save;
    }

    static ColorData Colors()
    {
        var c = Asset<ColorData>();
        c.colors = Enumerable.Range(0, 10).Select(i => new Color(i / 10f, 1 - i / 10f, 0.5f)).ToArray();
        return c;
    }

    static GameObject MenuCar(int i, GameObject parent)
    {
        var car = Go("MenuCar" + i, parent, false);
        var wheels = WheelObjects(car);
        var m = Add<MenuCar>(car);
        m.FR = wheels[0];
        m.FL = wheels[1];
        m.RR = wheels[2];
        m.RL = wheels[3];
        m.wc = wheels.Select(w => Add<WheelCollider>(w)).ToArray();
        m.spoiler = Go("Spoiler", car);
        m.scoop = Go("Scoop", car);
        m.sticker = Go("Sticker", car);
        Add<MeshRenderer>(m.sticker);
        m.plateText = Add<TextMeshPro>(Go("PlateText", car));
        Add<CarPlate>(m.plateText.gameObject).carIndex = i;
        m.windowText = Add<TextMeshPro>(Go("WindowText", car));
        Add<WindowText>(m.windowText.gameObject).carIndex = i;
        m.carBodyMat = new Material { name = "Body" + i };
        m.windowMat = new Material { name = "Window" + i };
        return car;
    }

    static GameObject[] WheelObjects(GameObject car) => new[] { "FR", "FL", "RR", "RL" }.Select(n => Go(n, car)).ToArray();

    /// <summary>A panel that starts hidden, with a back button.</summary>
    static GameObject Panel(string name, GameObject canvas)
    {
        var panel = Ui(name, canvas, false);
        Add<BackButton>(Button("Back", panel, null, null).gameObject);
        return panel;
    }

    /// <summary>A part panel: one button per part, a lock icon on each part but the first.</summary>
    static GameObject Parts(UIManager ui, string name, int count, Garage garage, string method, string label, out GameObject[] locks)
    {
        var panel = Panel(name, ui.gameObject);
        var buttons = Enumerable.Range(0, count).Select(i => Button(label + i, panel, garage, method, i)).ToArray();
        locks = buttons.Skip(1).Select(b => Ui("Lock", b.gameObject)).ToArray();
        return panel;
    }

    static Slider Slider(string name, GameObject parent, Garage garage, string method)
    {
        var s = Add<Slider>(Ui(name, parent));
        s.onValueChanged.AddPersistentListener(garage, method);
        return s;
    }

    static GameObject LevelList<TView, TManager>(string name, GameObject canvas) where TView : ScrollView where TManager : MonoBehaviour
    {
        var list = Panel(name, canvas);
        var cell = Engine.Asset(Ui("Cell"));
        cell.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
        var c = Add<Cell>(cell);
        Field(c, "message", Text("Message", cell));
        Field(c, "button", Add<Button>(cell));
        var view = Add<TView>(Go("ScrollView", list));
        Field(view, "cellPrefab", cell);
        Field(view, "cellContainer", Go("Content", view.gameObject).transform);
        Field(Add<TManager>(view.gameObject), "scrollView", view);
        return list;
    }
}
