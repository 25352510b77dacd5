// Builds the game scenes from code: the InstantiateManager scene (parking, checkpoint, free drive),
// Night, FreeRoam, Drift and Traffic, with the player car prefabs and the driving UI they share.
using System.Linq;
using BRIDAVEX;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Make;

static partial class Scenes
{
    static void GameScene()
    {
        SaveManager();
        Add<GameManager>(Go("GameManager"));
        var parts = PartAssets();
        var im = Add<InstantiateManager>(Go("InstantiateManager"));
        im.playerCars = PlayerCars(parts);
        im.levelData = Levels(90, false);
        im.finish = Finish();
        im.parkMap = Prefab("ParkMap");
        var barrier = Add<Barrier>(At("Barrier", im.parkMap, -93, 0, 90));
        Add<BoxCollider>(barrier.gameObject);
        barrier.bariyer = Go("Pole", barrier.gameObject);
        im.cityMap = Prefab("CityMap");
        im.cpData = Asset<CheckpointData>();
        im.cpData.cpRamps = Prefab("Ramps");
        im.cpData.levels = Enumerable.Range(1, 10).Select(n =>
        {
            var level = Prefab("CheckpointLevel" + n);
            Add<CarPosition>(At("CarPosition", level, 250, 0, -111));
            for (int i = 0; i < 5; i++) Add<CpPosition>(At("Cp" + i, level, 250, 0, -80 + 40 * i));
            return new Levels { levelName = "Checkpoint " + n, levelTime = 90, levelPrefab = level };
        }).ToArray();
        im.cpData.checkpointObject = Prefab("Checkpoint");
        Add<CheckpointManager>(im.cpData.checkpointObject);
        Add<BoxCollider>(im.cpData.checkpointObject);
        Add<Rotate>(Go("Arrow", im.cpData.checkpointObject));
        Add<WaitDestroy>(Countdown());
        DrivingUI();
    }

    static void NightScene()
    {
        SaveManager();
        Add<GameManagerNight>(Go("GameManagerNight"));
        var night = Add<InstantiateNight>(Go("InstantiateNight"));
        night.playerCars = PlayerCars(PartAssets());
        night.levelData = Levels(15, true);
        night.finish = Finish();
        DrivingUI();
    }

    static void DriftScene()
    {
        SaveManager();
        Add<GameManagerDrift>(Go("GameManagerDrift"));
        var ui = Add<GameUIDrift>(Ui("DriftUI"));
        ui.driftPointText = Text("DriftPointText", ui.gameObject);
        ui.driftText = Text("DriftText", ui.gameObject, "Drift");
        ui.driftPointText.gameObject.SetActive(false);
        ui.driftText.gameObject.SetActive(false);
        Add<InstantiateDrift>(Go("InstantiateDrift")).playerCars = PlayerCars(PartAssets());
        DrivingUI();
    }

    static void TrafficScene()
    {
        SaveManager();
        Add<GameManagerTraffic>(Go("GameManagerTraffic"));
        var ui = Add<GameUITraffic>(Ui("TrafficUI"));
        ui.moveForward = Ui("MoveForwardPrompt", ui.gameObject, false);
        ui.moveLeft = Ui("MoveLeftPrompt", ui.gameObject, false);
        ui.moveRight = Ui("MoveRightPrompt", ui.gameObject, false);
        var traffic = Add<InstantiateTraffic>(Go("InstantiateTraffic"));
        traffic.playerCars = PlayerCars(PartAssets());
        traffic.maps = Prefabs("TrafficMap", 2);
        traffic.levelData = Asset<LevelData>();
        traffic.levelData.levelsTraffic = Enumerable.Range(1, 25).Select(n =>
        {
            var level = Prefab("TrafficLevel" + n);
            Add<CarPosition>(At("CarPosition", level, 0, 0, -50 + n));
            Trigger<LightGreen>("GreenLight", level, 0, 20);
            Trigger<LightRed>("RedLight", level, 0, 120);
            Trigger<MoveForward>("LaneForward", level, 0, 40);
            Trigger<MoveLeft>("LaneLeft", level, -4, 60);
            Trigger<MoveRight>("LaneRight", level, 4, 80);
            Trigger<RoadCheck>("RoadEdge", level, 10, 0);
            Add<BoxCollider>(At("TrafficCar", level, 4, 0, 100, 180)).tag = "TrafficCar";
            return new LevelsTraffic { levelName = "Traffic " + n, levelMapIndex = n > 12 ? 1 : 0, levelPrefab = level, levelBonus = 100 + 10 * n };
        }).ToArray();
        DrivingUI();
    }

    static void FreeRoamScene()
    {
        SaveManager();
        Add<GameManagerFree>(Go("GameManagerFree"));
        var city = Go("City");
        var airport = Go("Airport", null, false);
        var tc = Add<TriggerCity>(At("TriggerCity", null, 300, 0, -195));
        var ta = Add<TriggerAirport>(At("TriggerAirport", null, 300, 0, -205));
        tc.city = ta.city = city;
        tc.airport = ta.airport = airport;
        Add<BoxCollider>(tc.gameObject);
        Add<BoxCollider>(ta.gameObject);

        var free = Asset<FreeData>();
        free.challengePos = Prefab("ChallengePos");
        for (int i = 0; i < 9; i++) Add<CpPosition>(At("Spot" + i, free.challengePos, 200 + 20 * i, 0, -100));
        free.challenges = new[] { "BarrelMarker", "ExplodeMarker", "RedGreenMarker" }.Select((n, kind) =>
        {
            var marker = Prefab(n);
            Add<Rotate>(marker);
            Add<BoxCollider>(marker);
            Add<ChallengeMarker>(marker).kind = (ChallengeMarker.Kind)kind;
            return marker;
        }).ToArray();
        free.moneyPos = Prefab("MoneyPos");
        for (int i = 0; i < 21; i++) Add<MoneyPos>(At("Spot" + i, free.moneyPos, 150 + 10 * i, 0, -50));
        free.money = Prefab("Money");
        Add<MoneyAdd>(free.money);
        Add<BoxCollider>(free.money);
        free.barrelLevels = Layouts("BarrelLayout", 12, 0);
        free.barrel = Prefab("Barrel");
        Add<ChallengeObject>(free.barrel);
        free.barrelExplodeLevels = Layouts("ExplodeLayout", 8, 0);
        free.barrelExplode = Prefab("ExplodingBarrel");
        Add<ChallengeObject>(free.barrelExplode);
        var fire = Add<AnimatedTextureUV>(Go("Fire", free.barrelExplode));
        Add<MeshRenderer>(fire.gameObject).materials = new[] { new Material(), new Material() };
        free.redGreenLevels = Layouts("RedGreenLayout", 5, 7);
        free.redObject = Prefab("RedObject");
        Add<ObjectRed>(free.redObject);
        free.greenObject = Prefab("GreenObject");
        Add<ObjectGreen>(free.greenObject);

        var inst = Add<InstantiateFree>(Go("InstantiateFree"));
        inst.playerCars = PlayerCars(PartAssets());
        inst.freeData = free;
        var pop = Ui("ChallengePopUp");
        foreach (var call in new[] { "DestroyBarrelChallenge", "DestroyBarrelExplodeChallenge", "DestroyRedGreenChallenge", "ActivateChallenges" })
            Button(call, pop, inst, call);
        DrivingUI();
    }

    /// <summary>Challenge layouts: one in the city, one at the airport, each with a start point.</summary>
    static GameObject[] Layouts(string name, int red, int green) => new[] { -150f, -300f }.Select((z, n) =>
    {
        var layout = Prefab(name + n);
        Add<CarPosition>(At("Start", layout, 320, 0, z));
        for (int i = 0; i < red; i++) Add<LevelCar>(At("Marker" + i, layout, 300 + 3 * i, 0, z + 10));
        for (int i = 0; i < green; i++) Add<CpPosition>(At("Goal" + i, layout, 300 + 3 * i, 0, z + 20));
        return layout;
    }).ToArray();

    static T Trigger<T>(string name, GameObject parent, float x, float z) where T : MonoBehaviour
    {
        var go = At(name, parent, x, 0, z);
        Add<BoxCollider>(go);
        return Add<T>(go);
    }

    /// <summary>Parking or night levels: parked cars at markers named by their index, a finish.</summary>
    static LevelData Levels(int count, bool night)
    {
        var data = Asset<LevelData>();
        data.levelCars = Prefabs("ParkedCar", 3, (car, i) =>
        {
            car.tag = Constants.OBSTACLE_TAG;
            Add<BoxCollider>(car);
        });
        data.levels = Enumerable.Range(1, count).Select(n =>
        {
            var level = Prefab((night ? "NightLevel" : "ParkingLevel") + n);
            for (int i = 0; i <= n % 3; i++) Add<LevelCar>(At(i.ToString(), level, -100 + 6 * i, 0, 80, 90));
            Add<FinishPosition>(At("Finish", level, -90, 0, 60 + n % 10, 180));
            if (night) Add<CarPosition>(At("CarPosition", level, -90, 0, 100 - n, 180));
            return new Levels { levelName = "Level " + n, levelTime = 60 + n, levelPrefab = level, levelBonus = 100 + 10 * n };
        }).ToArray();
        return data;
    }

    static GameObject Finish()
    {
        var finish = Prefab("Finish");
        Add<BoxCollider>(Add<TriggerFront>(Go("FrontSensor", finish)).gameObject);
        Add<BoxCollider>(Add<TriggerBack>(Go("BackSensor", finish)).gameObject);
        Add<MeshRenderer>(Add<AnimatedTextureUV>(Go("Flag", finish)).gameObject).materials = new[] { new Material(), new Material() };
        return finish;
    }

    static GameObject Countdown()
    {
        var pop = Ui("Countdown");
        for (int i = 0; i < 4; i++) Ui("Ring" + i, pop);
        return pop;
    }

    class PartSet
    {
        public WheelData wheels;
        public SpoilerData spoilers;
        public ScoopData scoops;
        public StickerData stickers;
        public ColorData carColors, windowColors;
    }

    static PartSet PartAssets()
    {
        var p = new PartSet { wheels = Asset<WheelData>(), spoilers = Asset<SpoilerData>(), scoops = Asset<ScoopData>(), stickers = Asset<StickerData>() };
        p.wheels.wheels = Prefabs("Wheel", 13);
        p.spoilers.spoilers = Prefabs("Spoiler", 10);
        p.scoops.scoops = Prefabs("Scoop", 10);
        p.stickers.stickers = Enumerable.Range(1, 9).Select(i => new Texture2D { name = "Sticker" + i }).ToArray();
        p.carColors = Colors();
        p.windowColors = Colors();
        return p;
    }

    static PlayerCars PlayerCars(PartSet parts)
    {
        var cars = Asset<PlayerCars>();
        cars.cars = Enumerable.Range(0, 6).Select(i => Car(i, parts)).ToArray();
        return cars;
    }

    /// <summary>A player car prefab with its controls, sound, gauges, gear buttons and part slots.</summary>
    static VehicleController Car(int index, PartSet parts)
    {
        var car = Prefab("Car" + index);
        var wheelObjects = WheelObjects(car);
        car.tag = Constants.PLAYER_TAG;
        Add<Rigidbody>(car);
        Add<BoxCollider>(car);
        var vc = Add<VehicleController>(car);
        vc.wheels = wheelObjects.Select((w, i) =>
        {
            Add<RCC_WheelCollider>(w);
            return new Wheel { wheelCollider = w.GetComponent<WheelCollider>(), wheelTransform = Go("Mesh", w).transform, drive = i >= 2 };
        }).ToArray();
        Add<VehicleStandardInput>(car);
        var audio = Add<VehicleAudio>(car);
        AudioSource Source(string name) => Add<AudioSource>(Go(name, car));
        audio.engine.audioSource = Source("EngineSound");
        audio.engineExtras.turboAudioSource = Source("TurboSound");
        audio.wheels.skidAudioSource = Source("SkidSound");
        audio.wheels.bumpAudioClip = audio.impacts.hardImpactAudioClip = audio.drags.scratchAudioClip = clip;
        audio.drags.hardDragAudioSource = Source("HardDragSound");
        audio.drags.softDragAudioSource = Source("SoftDragSound");
        audio.wind.windAudioSource = Source("WindSound");
        audio.signalSource = Source("SignalSound");
        audio.hornSource = Source("HornSound");
        audio.hornSource.clip = clip;
        audio.ibre_gaz = Go("RpmNeedle", car);
        audio.ibre_hiz = Go("SpeedNeedle", car);
        var gear = Add<GearBox>(car);
        gear.gearRatios = new[] { -3.5f, 0f, 3.6f, 2.1f, 1.4f, 1.0f, 0.8f, 0.7f };
        var panel = Ui("CarButtons", car);
        Button("ShiftUp", panel, gear, "ShiftUp");
        Button("ShiftDown", panel, gear, "ShiftDown");
        Button("PlayHorn", panel, audio, "PlayHorn");
        Button("PlaySignalSound", panel, audio, "PlaySignalSound");
        Button("StopSignalSound", panel, audio, "StopSignalSound");

        var mc = Add<ModifiedCar>(car);
        mc.wheelData = parts.wheels;
        mc.spoilerData = parts.spoilers;
        mc.scoopData = parts.scoops;
        mc.stickerData = parts.stickers;
        mc.carColorData = parts.carColors;
        mc.windowColorData = parts.windowColors;
        mc.sticker = Go("Sticker", car);
        Add<MeshRenderer>(mc.sticker);
        mc.spoilerTransform = Go("SpoilerSlot", car).transform;
        mc.scoopTransform = Go("ScoopSlot", car).transform;
        mc.carMaterial = new Material { name = "Body" + index };
        mc.windowMaterial = new Material { name = "Window" + index };
        Add<TextMeshPro>(Go("Plate", car));
        Add<CarPlate>(car.transform.Find("Plate").gameObject).carIndex = index;
        Add<TextMeshPro>(Go("WindowText", car));
        Add<WindowText>(car.transform.Find("WindowText").gameObject).carIndex = index;
        Add<CameraFace>(Add<TextMeshPro>(Go("NameText", car)).gameObject);
        return vc;
    }

    /// <summary>The driving buttons laid out by SetControl, the arrows, and the camera with its drag area.</summary>
    static void DrivingUI()
    {
        var ui = Ui("DrivingUI");
        var control = Add<SetControl>(ui);
        Add<ArrowControl>(ui);
        control.btns = new[] { "Gas", "Brake", "Handbrake", "Gears" }.Select(n => Ui(n, ui).GetComponent<RectTransform>()).ToArray();
        control.steering = Ui("Steering", ui);
        control.arrow = Ui("Arrow", ui);
        Add<ArrowButton>(Ui("ArrowLeft", control.arrow)).left = true;
        Add<ArrowButton>(Ui("ArrowRight", control.arrow));

        var cam = Add<CameraController>(Go("Main Camera"));
        cam.views = new[] { new Vector3(0, 2, -6), new Vector3(0, 1.2f, 0.2f), new Vector3(0, 8, -10) };
        var drag = Add<MobileDrag>(Ui("DragArea", ui));
        drag.camController = cam;
        cam.drag = drag;
        Button("NextCam", ui, drag, "NextCam");
    }
}
