/*
 * Drives whole scenes through the Play helpers and checks the game's rules from the outside. Each
 * test loads a scene with a game type, and often a level number. It then feeds scripted steps to
 * Do: trigger enters and exits, hits, clicks, waits, field sets, key presses, tilt and drag.
 * Finally it asserts on objects found by name and on the singleton managers. Car looks up the
 * VehicleController on Car0 afresh on each use, so it follows a reloaded scene.
 */
using System.Linq;
using BRIDAVEX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    static VehicleController Car => Host.Find("Car0").GetComponent<VehicleController>();

    [Fact]
    public void ParkingBuildsTheLevelAndMarksCrashesAndTheSpot()
    {
        Load("Game", GameMode.GameType.parking, 5);
        Assert.True(Active("ParkingLevel5(Clone)"));
        foreach (var marker in new[] { "0", "1", "2" })
            Assert.Equal(Host.Find("ParkingLevel5/" + marker).transform.position, Host.Find("ParkedCar" + marker).transform.position);
        Assert.Equal(Host.Find("ParkingLevel5/Finish").transform.position, Host.Find("Finish").transform.position);
        Assert.Equal(new Vector3(-93f, 0, 99f), Car.transform.position);

        // The sensors react only to the player's car: ParkedCar0 entering the front sensor leaves
        // TriggerFront clear, while Car0 entering the back sensor sets TriggerBack.
        Do("enter FrontSensor ParkedCar0", "enter BackSensor Car0");
        Assert.False(TriggerFront.isColliding);
        Assert.True(TriggerBack.isColliding);
        // The barrier pole ignores ParkedCar1 and stays at 0 degrees. It lifts for Car0 within 2.1
        // seconds to 300 degrees about z, which is -60 written in the 0 to 360 range.
        Do("exit BackSensor Car0", "enter Barrier ParkedCar1", "wait 2.1");
        Assert.False(TriggerBack.isColliding);
        Assert.Equal(0f, Host.Find("Pole").transform.localEulerAngles.z, 1);
        Do("enter Barrier Car0", "wait 2.1");
        Assert.Equal(300f, Host.Find("Pole").transform.localEulerAngles.z, 1);

        Assert.False(GameManager.instance.isCrashed);
        Do("hit Car0 ParkedCar1");
        Assert.True(GameManager.instance.isCrashed);
    }

    [Fact]
    public void TheCheckpointMovesOnUntilTheRouteIsFinished()
    {
        Load("Game", GameMode.GameType.checkpoint);
        Assert.Equal(5, InstantiateManager.instance.totalCpPoints);
        // Each pass enters the checkpoint twice before leaving, yet the checkpoint must move on by
        // exactly one marker, Cp1 to Cp4 in turn.
        for (int i = 1; i < 5; i++)
        {
            Do("enter Checkpoint Car0", "enter Checkpoint Car0", "exit Checkpoint Car0");
            Assert.Equal(Host.Find("CheckpointLevel1/Cp" + i).transform.position, Host.Find("Checkpoint").transform.position);
        }
        Assert.False(GameManager.instance.isCpfinished);
        // The fifth counted entry completes the five-point route. collectedCp ends at 5, not 9, so
        // the doubled entries were not counted twice.
        Do("enter Checkpoint Car0");
        Assert.True(GameManager.instance.isCpfinished);
        Assert.Equal(5, GameManager.instance.collectedCp);
        Assert.False(Active("Checkpoint(Clone)"));
    }

    [Fact]
    public void FreeDriveStartsAtOneOfSixPoses()
    {
        // Six allowed start poses; only the first is raised, 10 units above the ground.
        var poses = new[] { new Vector3(250, 10, -111), new Vector3(264, 0, -81), new Vector3(315, 0, -31), new Vector3(168, 0, -33), new Vector3(280, 0, 85), new Vector3(333, 0, 4) };
        Load("Game", GameMode.GameType.free);
        Assert.True(Active("CityMap(Clone)") && Active("Ramps(Clone)"));
        Assert.Contains(Car.transform.position, poses);
        // Free drive must not add a CarCrash component to the car.
        Assert.Null(Car.GetComponent<CarCrash>());
    }

    [Fact]
    public void NightStartsAtItsPointMarksACrashAndDullsThePaint()
    {
        Load("Night", GameMode.GameType.night, 2);
        Assert.True(Active("NightLevel2(Clone)"));
        Assert.Equal(Host.Find("NightLevel2/CarPosition").transform.position, Car.transform.position);
        // Night paint glossiness is 0.4, against the 0.7 the parking setup test expects.
        Assert.Equal(0.4f, Car.GetComponent<ModifiedCar>().carMaterial.GetFloat("_Glossiness"));
        Do("hit Car0 ParkedCar0");
        Assert.True(GameManagerNight.instance.isCrashed);
    }

    [Fact]
    public void FreeRoamPlacesChallengesAndMoneyAndPlaysEachChallenge()
    {
        Load("FreeRoam", GameMode.GameType.freeRoam);
        var free = InstantiateFree.instance;
        // The counts of challenge spots and money pickups may vary between runs, 2 to 6 and 2 to
        // 7, but no two of either may share a position.
        var spots = free.challengeObjects.Select(c => c.transform.position).ToList();
        Assert.InRange(spots.Count, 2, 6);
        Assert.Equal(spots.Count, spots.Distinct().Count());
        var money = Engine.Live().Where(g => g.name == "Money(Clone)").ToList();
        Assert.InRange(money.Count, 2, 7);
        Assert.Equal(money.Count, money.Select(m => m.transform.position).Distinct().Count());
        Do("enter Money Car0");
        Assert.Equal(1, GameManagerFree.instance.CollectedMoney);
        // A collected pickup is switched off rather than left active, so exactly one of the
        // recorded money objects reports activeSelf false.
        Assert.Equal(money.Count - 1, money.Count(m => m.activeSelf));

        // Each row forces a challenge kind onto marker 0, 1 or 2 through ChallengeMarker.kind. It
        // also names the container that kind spawns under InstantiateFree, the goal count the
        // manager must set, and the steps after which CurrentCount must be exactly 1 (two hits
        // named Barrel still count once).
        foreach (var (marker, kind, objects, goal, hits) in new[]
        {
            ("0", "barrel", "barrels", 10, new[] { "hit Barrel Car0", "hit Barrel Car0" }),
            ("1", "barrelExplode", "barrelExplodes", 6, new[] { "hit ExplodingBarrel Car0" }),
            ("2", "redGreen", "redGreen", 5, new[] { "enter GreenObject Car0", "enter redGreen/GreenObject Car0", "enter RedObject Car0" }),
        })
        {
            Do($"set InstantiateFree/{marker} ChallengeMarker.kind {kind}", $"enter InstantiateFree/{marker} Car0");
            // Starting a challenge hides every challenge marker; the 0.7 second wait comes before
            // the steps that score.
            Assert.All(free.challengeObjects, c => Assert.False(c.activeSelf));
            Do("wait 0.7");
            Do(hits);
            Assert.NotEmpty(Host.Find("InstantiateFree/" + objects).GetComponentsInChildren<Transform>().Skip(1));
            Assert.Equal(goal, GameManagerFree.instance.totalCount);
            // Starting a challenge moves the car to z -150 or -300.
            Assert.Contains(Car.transform.position.z, new[] { -150f, -300f });
            Assert.Equal(1, GameManagerFree.instance.CurrentCount);
            // The button name is built from the kind, so barrelExplode gives
            // DestroyBarrelExplodeChallenge. After ActivateChallenges the kind's container must no
            // longer be a child of InstantiateFree.
            Do("click Destroy" + char.ToUpper(kind[0]) + kind[1..] + "Challenge", "click ActivateChallenges", "wait 0.1");
            Assert.Null(free.transform.Find(objects));
        }

        // Leaving one area's trigger swaps the world: leaving TriggerAirport shows Airport and
        // hides City, and leaving TriggerCity swaps them back.
        Do("exit TriggerAirport Car0");
        Assert.True(Active("Airport") && !Active("City"));
        Do("exit TriggerCity Car0");
        Assert.True(Active("City") && !Active("Airport"));
    }

    [Fact]
    public void LongDriftsScoreAndAreRatedUntilTheTimeIsOver()
    {
        Load("Drift", GameMode.GameType.TimeAttackDrift);
        Assert.NotNull(Car.GetComponent<DriftAddOn>());
        // With slip 8 and a 20 degree steer held, the rating climbs with the length of the drift:
        // Good Drift after 4 seconds, Perfect Drift after 9, Drift King after 14.
        Do("set Car0 VehicleController.wheelData.combinedTireSlip 8", "set Car0 VehicleController.steerAngle 20", "wait 4");
        Assert.Equal("Good Drift", GameUIDrift.instance.driftText.text);
        Do("wait 5");
        Assert.Equal("Perfect Drift !!", GameUIDrift.instance.driftText.text);
        Do("wait 5");
        Assert.Equal("Drift King !!!", GameUIDrift.instance.driftText.text);
        Assert.Equal("+" + GameManagerDrift.instance.driftPoint, GameUIDrift.instance.driftPointText.text);

        // Straightening the wheel for 2.5 seconds ends the drift and hides its label. Setting time
        // to 0.5 then leaves at most two seconds of drifting before time runs out, adding no more
        // than 16 points.
        Do("set Car0 VehicleController.steerAngle 0", "wait 2.5");
        Assert.False(GameUIDrift.instance.driftText.gameObject.activeSelf);
        GameManagerDrift.instance.time = 0.5f;
        int points = GameManagerDrift.instance.driftPoint;
        Do("set Car0 VehicleController.steerAngle 20", "wait 2");
        Assert.True(GameManagerDrift.instance.isTimeOver);
        Assert.InRange(GameManagerDrift.instance.driftPoint, points, points + 16);
    }

    [Fact]
    public void TrafficCountsLightsAndMarksHitsPromptsAndLeavingTheRoad()
    {
        // With car index 1 owned, choosing level 3 through the menus must spawn Car1 instead of
        // Car0, on TrafficLevel3 with TrafficMap0.
        SaveManager.instance.OwnedCarIndex = 1;
        Do("click StartGame", "wait 0.5", "click Traffic", "wait 1.5", "click 3", "wait 0.1");
        Assert.True(Active("TrafficLevel3(Clone)") && Active("TrafficMap0(Clone)") && Active("Car1(Clone)") && !Active("Car0(Clone)"));
        // Passing a green light counts it once and switches that light object off.
        Do("enter GreenLight Car1", "wait 0.1");
        Assert.Equal(1, GameManagerTraffic.instance.trafficLightCount);
        Assert.False(Active("GreenLight"));
        Do("enter RedLight Car1", "hit Car1 TrafficCar", "enter RoadEdge Car1");
        Assert.True(GameManagerTraffic.instance.isRedLight && GameManagerTraffic.instance.isCarHit && RoadCheck.outOfRoad);

        foreach (var (zone, prompt) in new[] { ("LaneForward", "MoveForwardPrompt"), ("LaneLeft", "MoveLeftPrompt"), ("LaneRight", "MoveRightPrompt") })
        {
            Do($"enter {zone} Car1");
            // Entering a lane zone must show its own prompt and no other; the Where keeps only the
            // prompt names that are active.
            Assert.Equal(new[] { prompt }, new[] { "MoveForwardPrompt", "MoveLeftPrompt", "MoveRightPrompt" }.Where(Active));
            // Leaving the zone hides both the prompt and the zone itself within 0.1 seconds.
            Do($"exit {zone} Car1", "wait 0.1");
            Assert.False(Active(prompt) || Active(zone));
        }
        // Level 25 must bring TrafficMap1 instead of TrafficMap0, so the map depends on the level
        // number.
        Load("Traffic", GameMode.GameType.traffic, 25);
        Assert.True(Active("TrafficLevel25(Clone)") && Active("TrafficMap1(Clone)") && !Active("TrafficMap0(Clone)"));
    }

    [Fact]
    public void ControlsAreLaidOutAndSteerAndTheGearboxShifts()
    {
        // Control 2 is the arrow layout: Arrow shown, Steering hidden, and Brake moved to (-121,
        // 0).
        PlayerPrefs.SetInt("control", 2);
        Load("Game", GameMode.GameType.parking);
        Assert.True(Active("Arrow") && !Active("Steering"));
        Assert.Equal(new Vector2(-121, 0), Get<RectTransform>("Brake").anchoredPosition);
        var input = Car.GetComponent<VehicleStandardInput>();
        // Holding ArrowLeft for 0.5 seconds reaches full lock, -1. Releasing returns steer to 0
        // within 0.5 seconds. ArrowRight gives only some positive steer after 0.1 seconds, so
        // steering eases rather than jumps.
        Do("press ArrowLeft", "wait 0.5");
        Assert.Equal(-1f, input.steer);
        Do("release ArrowLeft", "wait 0.5");
        Assert.Equal(0f, input.steer);
        Do("press ArrowRight", "wait 0.1");
        Assert.True(input.steer > 0);

        PlayerPrefs.SetInt("control", 1);
        Load("Game", GameMode.GameType.parking);
        Assert.False(Active("Arrow") || Active("Steering"));
        Assert.Equal(Vector2.zero, Get<RectTransform>("Brake").anchorMin);
        // Control 1 steers by tilt: holding a tilt of 0.5 for 3 seconds must settle steer at 0.5
        // to two places.
        Do("tilt 0.5", "wait 3");
        Assert.Equal(0.5f, Car.GetComponent<VehicleStandardInput>().steer, 2);

        PlayerPrefs.SetInt("control", 0);
        Load("Game", GameMode.GameType.parking);
        Assert.True(Active("Steering") && !Active("Arrow"));

        var audio = Car.GetComponent<VehicleAudio>();
        // Two ShiftDown presses must leave the gear at -1, with wheelsToEngineRatio -3.5 times
        // 3.7.
        Do("click ShiftDown", "click ShiftDown");
        Assert.Equal(-1, GearBox.manuelGear);
        Assert.Equal(-3.5f * 3.7f, audio.engine.wheelsToEngineRatio, 3);
        // Seven ShiftUp presses from -1 would reach 6, but the gear stops at 5. There top speed is
        // 64 and the ratio is 0.8 times 3.7.
        Do("click ShiftUp", "click ShiftUp", "click ShiftUp", "click ShiftUp", "click ShiftUp", "click ShiftUp", "click ShiftUp");
        Assert.Equal(5, GearBox.manuelGear);
        Assert.Equal(64f, Car.maxSpeedForward);
        Assert.Equal(0.8f * 3.7f, audio.engine.wheelsToEngineRatio, 3);
        // Dropping to gear 4 lowers the top speed to 52 and raises rolling resistance to at least
        // 0.22. After 1.1 seconds it is back to 0.05.
        Do("click ShiftDown");
        Assert.Equal(52f, Car.maxSpeedForward);
        Assert.True(Car.rollingResistance >= 0.22f);
        Do("wait 1.1");
        Assert.Equal(0.05f, Car.rollingResistance);
        // Three more downshifts reach gear 1. After the wait, shifting into 0 sets top speed to 0
        // without raising the resistance again.
        Do("click ShiftDown", "click ShiftDown", "click ShiftDown", "wait 1.1", "click ShiftDown");
        Assert.Equal(0f, Car.maxSpeedForward);
        Assert.Equal(0.05f, Car.rollingResistance);
    }

    [Fact]
    public void TheCameraOrbitsTheCarAndStepsThroughItsViews()
    {
        // The first view sits 2 up and 6 behind the car in the car's own frame. A horizontal drag
        // must orbit the camera away from it, and NameText turns to the camera's yaw.
        Load("Game", GameMode.GameType.parking);
        var cam = Host.Find("Main Camera").transform;
        Vector3 behind = cam.position;
        Assert.Equal(Car.transform.position + Car.transform.rotation * new Vector3(0, 2, -6), behind);
        Do("drag 10 0", "wait 0.5", "enddrag");
        Assert.NotEqual(behind, cam.position);
        Assert.Equal(cam.eulerAngles.y, Host.Find("NameText").transform.eulerAngles.y, 1);

        // NextCam steps through the views. The second view sits 1.2 up and 0.2 forward, and two
        // more presses bring back the first view, which makes three views in a cycle.
        Do("click NextCam", "wait 0.1");
        Assert.Equal(Car.transform.position + Car.transform.rotation * new Vector3(0, 1.2f, 0.2f), cam.position);
        Do("click NextCam", "click NextCam", "wait 0.1");
        Assert.Equal(behind, cam.position);
    }

    [Fact]
    public void TheOwnedCarGetsItsSavedSetup()
    {
        // Slot 0's saved indices pick the parts and colours: carColorIndex 4 gives
        // carColorData.colors[4], and windowIndex 5 gives windowColorData.colors[5]. The plate and
        // window text come from the PlayerPrefs keys ending in the slot number 0.
        var slot = SaveManager.instance.carDatas.carDataSlots[0];
        (slot.wheelIndex, slot.spoilerIndex, slot.carColorIndex, slot.stickerIndex, slot.windowIndex, slot.scoopIndex) = (3, 2, 4, 2, 5, 1);
        (slot.camber, slot.suspensionFront, slot.suspensionBack) = (4f, 0.35f, 0.25f);
        PlayerPrefs.SetString("plate0", "34 XY");
        PlayerPrefs.SetString("windowText0", "GO");
        Load("Game", GameMode.GameType.parking);

        var car = Car.GetComponent<ModifiedCar>();
        Assert.Equal("Wheel3(Clone)", Host.Find("Car0/RL/Mesh").transform.GetChild(0).name);
        Assert.Equal("Spoiler2(Clone)", car.spoilerTransform.GetChild(0).name);
        Assert.Equal("Scoop1(Clone)", car.scoopTransform.GetChild(0).name);
        Assert.Equal(car.carColorData.colors[4], car.carMaterial.color);
        Assert.Equal(car.windowColorData.colors[5], car.windowMaterial.color);
        Assert.Equal("Sticker2", car.sticker.GetComponent<Renderer>().material.mainTexture.name);
        // Camber 4 tilts wheels 3 and 0 in opposite directions, to 4 and 356 degrees about z; 356
        // is -4.
        Assert.Equal(4f, Car.wheels[3].wheelCollider.transform.eulerAngles.z, 2);
        Assert.Equal(356f, Car.wheels[0].wheelCollider.transform.eulerAngles.z, 2);
        // Saved suspension values of 0.35 and 0.25 must come out as 0.34 and 0.26 on wheels 1 and
        // 2, so they are not copied as they stand.
        Assert.Equal(0.34f, Car.wheels[1].wheelCollider.suspensionDistance, 3);
        Assert.Equal(0.26f, Car.wheels[2].wheelCollider.suspensionDistance, 3);
        Assert.Equal(30000f, Car.wheels[0].wheelCollider.suspensionSpring.spring);
        Assert.Equal("34 XY", Get<TMPro.TextMeshPro>("Car0/Plate").text);
        Assert.Equal("GO", Get<TMPro.TextMeshPro>("Car0/WindowText").text);
        Assert.Equal(0.7f, car.carMaterial.GetFloat("_Glossiness"));
    }

    [Fact]
    public void EngineSoundAndGaugesFollowTheCar()
    {
        Load("Game", GameMode.GameType.parking);
        var audio = Car.GetComponent<VehicleAudio>();
        float idlePitch = audio.engine.audioSource.pitch;
        // After one ShiftUp, with wheel spin and speed set to 20 for 3 seconds, the engine pitch
        // must rise above idle and the simulated gear must read 1.
        Do("click ShiftUp", "set Car0 VehicleController.wheelData.angularVelocity 20", "set Car0 VehicleController.speed 20", "wait 3");
        Assert.True(audio.engine.audioSource.pitch > idlePitch);
        Assert.Equal(1, audio.simulatedGear);
        Assert.Equal(audio.simulatedEngineRpm / Mathf.Rad2Deg, Host.Find("RpmNeedle").transform.localEulerAngles.z, 1);
        // A speed of 20 turns the speed needle to 72 degrees, 3.6 times the speed.
        Assert.Equal(72f, Host.Find("SpeedNeedle").transform.localEulerAngles.z, 1);

        // Tyre slip, a sideways drag of 5 marked hard, and a body speed of 20 must bring the skid,
        // hard drag and wind sources above 0.3 volume within half a second. The soft drag source
        // stays silent.
        Do("set Car0 VehicleController.wheelData.combinedTireSlip 8", "set Car0 VehicleController.localDragVelocity 5,0,0",
            "set Car0 VehicleController.isHardDrag true", "set Car0 Rigidbody.velocity 20,0,0", "wait 0.5");
        foreach (var source in new[] { audio.wheels.skidAudioSource, audio.drags.hardDragAudioSource, audio.wind.windAudioSource })
            Assert.True(source.isPlaying && source.volume > 0.3f, source.name + " " + source.isPlaying + " " + source.volume);
        Assert.False(audio.drags.softDragAudioSource.isPlaying);

        // Audio must still work after VehicleAudio is disabled and enabled again. Then an impact
        // at 5 and a downforce of 5000 must leave exactly five playing objects named One audio,
        // all removed after 5 seconds.
        Do("set Car0 VehicleAudio.enabled false", "set Car0 VehicleAudio.enabled true");
        Do("set Car0 VehicleController.localImpactVelocity 5,0,0", "hit Car0 ParkedCar0", "set Car0 VehicleController.wheelData.downforce 5000");
        Assert.Equal(5, Engine.Live().Count(g => g.name == "One audio" && g.GetComponent<AudioSource>().isPlaying));
        Do("wait 5");
        Assert.DoesNotContain(Engine.Live(), g => g.name == "One audio");

        Do("click PlaySignalSound", "click PlayHorn");
        Assert.True(audio.signalSource.isPlaying);
        Assert.Single(audio.hornSource.oneShots);
        // With the stub's default radius of 0.35, an rpm of 300 gives 300 × 0.35 / 2.9 ≈ 36.207
        // for wheelRPMToSpeed.
        Do("click StopSignalSound", "set FR WheelCollider.rpm 300", "wait 0.1");
        Assert.False(audio.signalSource.isPlaying);
        Assert.Equal(300 * 0.35f / 2.9f, Get<RCC_WheelCollider>("Car0/FR").wheelRPMToSpeed, 3);
    }

    [Fact]
    public void AnimationsMoveOverTime()
    {
        // The Info panel's white backdrop fades in: partway after 0.15 seconds, and settled at
        // alpha 0.9 by 0.45 seconds.
        var back = UIManager.instance.whiteBack_0.GetComponent<Image>();
        Do("click Info", "wait 0.15");
        Assert.InRange(back.color.a, 0.1f, 0.85f);
        Do("wait 0.3");
        Assert.Equal(0.9f, back.color.a, 3);

        // Over about three seconds on the menu, the play label must grow past 1.1 and turn green,
        // the gift arrow must slide to between 1 and 45 on x, and the turntable must turn.
        var play = Host.Find("StartGame/Label");
        float turned = Host.Find("Turntable").transform.eulerAngles.y;
        Do("wait 1.8");
        Assert.True(play.transform.localScale.x > 1.1f);
        Assert.Equal(Color.green, play.GetComponent<Text>().color);
        Do("wait 1.2");
        Assert.InRange(Get<RectTransform>("Gift/Arrow").anchoredPosition.x, 1f, 45f);
        Assert.NotEqual(turned, Host.Find("Turntable").transform.eulerAngles.y, 1);

        // The countdown ring is the fifth Image under Countdown. After 3 seconds the countdown's y
        // scale is back to 1 and the ring is partly filled. The flag's second material shifts its
        // _MainTex offset from one frame to the next. The countdown is off by 7 seconds.
        Load("Game", GameMode.GameType.parking);
        var countdown = Host.Find("Countdown");
        var ring = countdown.GetComponentsInChildren<Image>()[4];
        Do("wait 3");
        Assert.Equal(1f, countdown.transform.localScale.y);
        Assert.InRange(ring.fillAmount, 0.1f, 0.9f);
        var flag = Host.Find("Flag").GetComponent<Renderer>();
        var frame = flag.materials[1].textures["_MainTex"].offset;
        Do("wait 0.1");
        Assert.NotEqual(frame, flag.materials[1].textures["_MainTex"].offset);
        Do("wait 4");
        Assert.False(countdown.activeSelf);
    }
}

public class GameRuleTests : Play
{
    [Fact]
    public void OnlyThePlayerStartsAChallengeWhichCountsFromZeroAndItsMarkerStaysHidden()
    {
        // Only the player starts a challenge: Money entering marker 1 leaves every marker active,
        // and InstantiateFree holds only the markers as children.
        Load("FreeRoam", GameMode.GameType.freeRoam);
        var free = InstantiateFree.instance;
        Do("enter InstantiateFree/1 Money", "wait 0.7");
        Assert.All(free.challengeObjects, c => Assert.True(c.activeSelf));
        Assert.Equal(free.challengeObjects.Count, free.transform.childCount);

        // Starting a challenge resets CurrentCount, here from 3 to 0.
        GameManagerFree.instance.CurrentCount = 3;
        Do("enter InstantiateFree/1 Car0", "wait 0.7", "click ActivateChallenges");
        Assert.Equal(0, GameManagerFree.instance.CurrentCount);
        // After challenges on markers 1 and 2, ActivateChallenges shows every marker again except
        // those two.
        Do("enter InstantiateFree/2 Car0", "wait 0.7", "click ActivateChallenges");
        Assert.Equal(Enumerable.Range(0, free.challengeObjects.Count).Select(i => i != 1 && i != 2), free.challengeObjects.Select(c => c.activeSelf));
    }

    [Fact]
    public void GearsFollowWheelDirectionAndSpeedAndSoftImpactsAreSilent()
    {
        Load("Game", GameMode.GameType.parking);
        Do("click ShiftUp", "click ShiftUp");
        var audio = Host.Find("Car0").GetComponent<BRIDAVEX.VehicleAudio>();
        // Wheels spinning backward at -20 give simulated gear -1 despite the two ShiftUp presses.
        // A forward spin of 120 must give gear 2 or higher, up to engine.gears.
        Do("set Car0 VehicleController.wheelData.angularVelocity -20", "wait 1");
        Assert.Equal(-1, audio.simulatedGear);
        Do("set Car0 VehicleController.wheelData.angularVelocity 120", "wait 2");
        Assert.InRange(audio.simulatedGear, 2, audio.engine.gears);

        // An impact at 0.05 is too soft to spawn any One audio object.
        Do("set Car0 VehicleController.localImpactVelocity 0.05,0,0", "hit Car0 ParkedCar0");
        Assert.DoesNotContain(Engine.Live(), g => g.name == "One audio");
    }
}
