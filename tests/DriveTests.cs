/*
 * Plays the driving game end to end. Each test starts through Launch or Drive with saved
 * preference pairs such as ("Car0", 1). It then runs host commands through Do in the order given:
 * "tap" a named object, "wait" a number of seconds, set an "axis", press a "key", "hold" or
 * "release" a button, or "slide" a slider. Results are read back from scene names, UI texts,
 * PlayerPrefs, Road's statics and component fields. The string that Printed returns for a block of
 * commands is searched for ad callback names and exception text.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class DriveTests
{
    [Fact]
    public void LoadingScreenLeadsToTheHighwayAndBack()
    {
        // The first start passes through "Loading" and reaches "PlayScene" half a second later,
        // without opening an ad.
        Launch(("Car0", 1));
        string first = Printed(() => Do("tap SpecialCheck", "tap StartButton"));
        Assert.Equal("Loading", Application.loadedLevelName);
        Do("wait 0.5");
        Assert.Equal("PlayScene", Application.loadedLevelName);
        Assert.DoesNotContain("HandleAdOpened", first);

        // Going back to the menu after two seconds of driving does open an ad, and the menu then
        // offers to continue at 1 km.
        string back = Printed(() => Do("wait 2", "tap PauseButton", "tap MenuButton", "wait 1"));
        Assert.Contains("HandleAdOpened", back);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("(1 km)", Text("ContinueKm"));

        // Road.mydistance rises by one on each entry to the play scene here: 2 after continuing,
        // then 3 after the restart below.
        Do("tap ContinueButton", "wait 1");
        Assert.Equal("PlayScene", Application.loadedLevelName);
        Assert.Equal(2, Road.mydistance);

        // With NoFill set no ad opens, yet the restart must still reload the play scene.
        AdAnswers.NoFill = true;
        string restart = Printed(() => Do("tap PauseButton", "tap RestartButton", "wait 1"));
        Assert.DoesNotContain("HandleAdOpened", restart);
        Assert.Equal("PlayScene", Application.loadedLevelName);
        Assert.Equal(3, Road.mydistance);
    }

    [Fact]
    public void TheCarDrivesBrakesAndSteersFromTheAxes()
    {
        Drive();
        Alone(0).gameObject.SetActive(false);
        // Eight seconds of full throttle must give a speed of 80 to 200 in gear 2 or higher. The
        // HUD shows the speed floored, so 123.7 reads "123", and the gauge fill equals Speed /
        // MaxSpeed to three decimal places.
        Do("axis Vertical 1", "wait 8");
        PathFollover car = Car;
        Assert.InRange(car.Speed, 80, 200);
        Assert.True(car.currentGear >= 2);
        Assert.InRange(car.EngineRpm, car.MinEngineRpm, car.MaxEngineRpm);
        Assert.Equal(Mathf.FloorToInt(car.Speed).ToString(), Text("SpeedText"));
        Assert.Equal(car.Speed / car.MaxSpeed, Get<Image>("SpeedGauge").fillAmount, 3);

        float fast = car.Speed;
        // One second of full brake must read brakeInput -1 and take more than 40 off the speed.
        Do("axis Vertical -1", "wait 1");
        Assert.Equal(-1, car.brakeInput);
        Assert.True(car.Speed < fast - 40);

        // Full right steer must move the car past x 0.5 and turn the steering wheel to z 120
        // degrees, within one degree.
        Do("axis Vertical 0.5", "axis Horizontal 1", "wait 0.5");
        Assert.True(car.transform.position.x > 0.5f);
        Assert.Equal(120, Obj("SteeringWheel").transform.localEulerAngles.z, 1.0);
        float widest = 0, last = car.Speed;
        int hits = 0, drops = 0;
        // 180 steps of 0.0167 seconds cover about three seconds; widest keeps the largest x
        // reached, and drops counts the steps that lose more than 4 of speed.
        for (int i = 0; i < 180; i++)
        {
            bool inside = !car.SteerCover;
            Do("wait 0.0167");
            widest = Mathf.Max(widest, car.transform.position.x);
            // Each time the car crosses the edge it loses speed once.
            if (inside && car.SteerCover) hits++;
            if (last - car.Speed > 4) drops++;
            last = car.Speed;
        }
        Assert.True(hits > 0);
        Assert.Equal(hits, drops);
        // The first segment's edge is set by its own lane count.
        int lanes = Road.CurrentRoad.GetComponent<GetPath>().laner;
        // Four lanes put the edge at 6.75, three at 5 and any other count at 3; with three lanes,
        // for example, the widest x must lie between 5 and 5.5.
        float edge = lanes == 4 ? 6.75f : lanes == 3 ? 5 : 3;
        Assert.Equal(-1, car.KacmaYonu);
        Assert.InRange(widest, edge, edge + 0.5f);
    }

    [Fact]
    public void EachSegmentCountsAKmAndReachingACityShowsTheBanner()
    {
        // A saved "drived" of 4 makes Continue start at km 5 with 100 points.
        Launch(("Car0", 1), ("drived", 4f));
        Do("tap ContinueButton", "wait 0.5");
        Assert.Equal((5f, "5", "100"), (Road.mydistance, Text("KmText"), Text("PointsText")));
        Alone(0).gameObject.SetActive(false);
        // Thirteen seconds at 150 finish the segment: km 6 and 200 points, with LastFinished 1,
        // Budget 200 and Driven 1 saved.
        Car.Speed = 150;
        Do("wait 13");
        Assert.Equal((6f, "200"), (Road.mydistance, Text("PointsText")));
        Assert.Equal((1, 200, 1f), (PlayerPrefs.GetInt("LastFinished"), PlayerPrefs.GetInt("Budget"), PlayerPrefs.GetFloat("Driven")));
        Assert.Equal("CORLU", Text("UnlockedCityName"));
        Assert.True(Shown("CityUnlocked"));
        Assert.Equal(("LULEBURGAZ", "4 KM"), (Get<TextMesh>("SignCity").text, Get<TextMesh>("SignKm").text));

        // Twelve more seconds reach km 7, also saved as "drived" 7, and by then both the sign and
        // the unlock banner are hidden.
        Do("wait 12");
        Assert.Equal((7f, 7f), (Road.mydistance, PlayerPrefs.GetFloat("drived")));
        Assert.False(Shown("DistanceSign"));
        Assert.False(Shown("CityUnlocked"));
    }

    [Fact]
    public void TrafficMovesBrakesBehindAnotherAndAsksItToMoveOver()
    {
        Drive();
        AIC[] cars = Road.TrafficCars.Select(t => t.GetComponent<AIC>()).ToArray();
        Vector3 start = cars[3].transform.position;
        Do("wait 1");
        // Rounded to a whole number, the distance moved in one second equals speed, so speed is in
        // units per second.
        Assert.Equal(cars[3].speed, (cars[3].transform.position - start).magnitude, 0);

        AIC behind = cars.First(a => cars.Count(b => b.LaneOffset == a.LaneOffset) > 1);
        AIC ahead = cars.First(b => b != behind && b.LaneOffset == behind.LaneOffset);
        // Puts ahead 5 units further along than behind, since percent is a fraction of the path
        // length.
        ahead.percent = behind.percent + 5 / iTween.PathLength(behind.Path);
        // waiting is left at the very end (percent 1) of the next road, so its move after
        // ChangeRoad can be checked below.
        AIC waiting = cars.First(a => a != behind && a != ahead && a.gameObject.activeSelf);
        waiting.myRoad = Road.NextRoad.GetComponent<GetPath>();
        waiting.Path = waiting.myRoad.Path;
        waiting.percent = 1;
        Do("wait 0.1");
        Assert.True(behind.ug.HaveAiInFront);
        // A car that is not ahead passing through the sensor leaves the braking for the car ahead.
        AIC passing = cars.First(a => a != behind && a != ahead && a != waiting && a.gameObject.activeSelf);
        (passing.myRoad, passing.Path, passing.percent) = (behind.myRoad, behind.Path, 0);
        // Puts passing's first child where behind.ug is, after starting passing at percent 0 on
        // behind's road.
        passing.transform.position += behind.ug.transform.position - passing.transform.GetChild(0).position;
        Do("wait 0.05");
        Assert.True(behind.ug.HaveAiInFront);
        Do("wait 0.5");
        // Half a second later behind has slowed below its start speed and ahead signals right.
        Assert.True(behind.speed < behind.startSpeed);
        Assert.True(ahead.RightSignal.Work);

        Road.ChangeRoad();
        Do("wait 0.1");
        // After ChangeRoad, waiting must be near the start of the new next road, at percent 0.001
        // to 0.1. No active car may stay on the road just left. Plates must not all start "34 AB",
        // and each must match two digits, two capitals and three digits, such as "06 KL 123".
        Assert.Same(Road.NextRoad, waiting.myRoad.transform);
        Assert.InRange(waiting.percent, 0.001f, 0.1f);
        Assert.All(cars.Where(a => a.gameObject.activeSelf), a => Assert.NotSame(Road.PreviousRoad, a.myRoad.transform));
        Assert.Contains(cars, a => !a.myPlate.text.StartsWith("34 AB"));
        Assert.All(cars, a => Assert.Matches("^\\d\\d [A-Z]{2} \\d{3}$", a.myPlate.text));
    }

    [Fact]
    public void FlashingTheHeadlightsAsksTheCarAheadToMoveOver()
    {
        Drive();
        AIC target = Alone(2);
        // Moves the car to the x of target's first child, in line with it.
        Car.transform.position = new Vector3(target.transform.GetChild(0).position.x, 0, Car.transform.position.z);
        Do("tap FlashButton");
        Assert.True(Shown("Farlar"));
        // Flashing switches off the SphereCollider on target's first child, and the lights go out
        // within half a second.
        Assert.False(target.transform.GetChild(0).GetComponent<SphereCollider>().enabled);
        Do("wait 0.5");
        Assert.False(Shown("Farlar"));
        // With nothing ahead the lights still come on.
        target.gameObject.SetActive(false);
        Car.transform.position = new Vector3(-3.4f, 0, Car.transform.position.z);
        Do("key f");
        Assert.True(Shown("Farlar"));
    }

    [Fact]
    public void ACloseOvertakeCountsADangerousPass()
    {
        Drive(("Car0", 1), ("Budget", 50));
        AIC target = Alone(1);
        Do("wait 0.1");
        float lane = target.transform.GetChild(0).position.x;
        // Starts the car 10 units behind target and 2.5 units to the centre side of its lane (left
        // of a lane at positive x, right of one at negative x), so that full throttle from 150
        // passes target closely.
        Car.transform.position = new Vector3(lane + (lane > 0 ? -2.5f : 2.5f), 0, target.transform.position.z - 10);
        Car.Speed = 150;
        Do("axis Vertical 1", "wait 2");
        // One pass scores 10 points; Budget grows from 50 to 160, the same 110 the pause screen
        // reports as earned.
        Assert.Equal((1, 10, 160), (PlayerPrefs.GetInt("Pass"), Get<PointCollector>("Canvas").totalPoint, PlayerPrefs.GetInt("Budget")));
        Do("tap PauseButton");
        Assert.Equal("110", Text("PauseEarned"));
    }

    [Fact]
    public void TheHudPanelOpensShrinksToTheRadioAndCloses()
    {
        Drive();
        // Open, the panel measures 341 by 281; after 10 seconds its items hide and it shrinks to
        // 104 by 67.
        Do("tap HudToggle", "wait 0.5");
        Assert.True(Shown("PanelItems") && Shown("PanelButtons"));
        Assert.Equal(new Vector2(341, 281), ((RectTransform)Obj("HudPanel").transform).sizeDelta);
        Do("wait 10");
        Assert.False(Shown("PanelItems"));
        Assert.Equal(new Vector2(104, 67), ((RectTransform)Obj("HudPanel").transform).sizeDelta);

        // With the radio open, the panel instead keeps its buttons and stations at 341 by 67.
        Do("tap HudToggle", "tap RadioButton", "wait 10.5");
        Assert.True(Shown("PanelButtons") && Shown("StationButtons") && !Shown("PanelItems"));
        Assert.Equal(new Vector2(341, 67), ((RectTransform)Obj("HudPanel").transform).sizeDelta);

        // Cruise keeps MinSpeed above its usual 10 once the throttle is released; switching cruise
        // off returns MinSpeed to 10.
        Do("tap HudToggle", "axis Vertical 1", "wait 3", "tap CruiseButton", "axis Vertical 0", "wait 2");
        Assert.True(Car.MinSpeed > 10 && Car.Speed >= Car.MinSpeed);
        Assert.True(Get<RawImage>("CarCruiseObject").enabled);
        Do("tap CruiseButton");
        Assert.Equal(10, Car.MinSpeed);

        // The seat view stops time. Holding SeatUp for half a second raises the camera to local y
        // 0.025, within 0.002, and closing the view restores timeScale 1.
        Do("tap SeatButton");
        Assert.Equal(0, Time.timeScale);
        Do("hold SeatUp", "wait 0.5", "release SeatUp");
        Assert.Equal(0.025, Obj("Main Camera").transform.localPosition.y, 0.002);
        Do("tap SeatButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("SeatHud"));
    }

    [Fact]
    public void TheRadioPlaysSwitchesAndSkipsADeadStation()
    {
        Drive();
        Do("tap HudToggle", "tap RadioButton", "wait 3");
        Assert.Equal(("Highway FM", "Night Drive", ".1 MB"), (Text("RadioName"), Text("SongName"), Text("RadioMB")));
        Do("key r");
        Assert.Equal(("Radio Off", ""), (Text("RadioName"), Text("SongName")));
        // The "r" key turns the radio off and then on again. Dead Air FM shows "Searching...", and
        // 15.5 seconds in the radio has moved on to Night FM. 1.1 seconds after that,
        // radioParaSound has stopped.
        Do("key r", "tap NextStation", "wait 1");
        Assert.Equal(("Dead Air FM", "Searching..."), (Text("RadioName"), Text("SongName")));
        Do("wait 14.5");
        Assert.Equal("Night FM", Text("RadioName"));
        Do("wait 1.1");
        Assert.False(Get<HudnRadio>("PlayerCar").radioParaSound.isPlaying);
        // Next from Night FM wraps around to Highway FM, and Prev goes back.
        Do("tap NextStation");
        Assert.Equal("Highway FM", Text("RadioName"));
        Do("tap PrevStation");
        Assert.Equal("Night FM", Text("RadioName"));
        // The Volume slider at 0.3 sets Station2's volume.
        Do("tap HudToggle", "slide Volume 0.3");
        Assert.Equal(0.3f, Get<AudioSource>("Station2").volume);
        Assert.True(PlayerPrefs.GetFloat("RHour") > 3);
    }

    [Fact]
    public void PauseShowsTheStatsAndABannerAndResumesAfterACountdown()
    {
        Drive(("Car0", 1), ("Dias", 3));
        Do("tap PauseButton");
        Assert.Equal(0, Time.timeScale);
        // With Dias 3 saved, the pause screen lists 3 diamonds, SILIVRI 2 km ahead, 1 km driven
        // and 100 earned, with a banner ad up.
        Assert.Equal(("3", "SILIVRI : 2 km", "1", "100"), (Text("PauseDiamonds"), Text("PauseNextCity"), Text("PauseDriven"), Text("PauseEarned")));
        Assert.True(Get<BannerAd>("AdObj").HasAd);
        // Resuming counts down while time stays stopped: at 1.5 seconds the countdown reads "2"
        // and the banner is gone; by 3.1 seconds time runs again and the countdown is hidden.
        Do("tap ResumeButton", "wait 1.5");
        Assert.Equal(("2", 0f), (Text("CountdownText"), Time.timeScale));
        Assert.False(Get<BannerAd>("AdObj").HasAd);
        Do("wait 1.6");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Countdown"));
    }

    [Fact]
    public void ACrashStopsTheGameAndADiamondContinuesIt()
    {
        Drive(("Car0", 1), ("Dias", 1));
        AIC target = Alone(0);
        Car.transform.position = new Vector3(target.transform.GetChild(0).position.x, 0, Car.transform.position.z);
        Car.Speed = 150;
        // Driving at 150 in target's lane crashes within 3 seconds: time stops, no pass or points
        // count, and "drived" stays unsaved.
        Do("wait 3");
        Assert.True(Shown("CrashScreen"));
        Assert.Equal((0f, "1", 0, 0), (Time.timeScale, Text("CrashDiamonds"), PlayerPrefs.GetInt("Pass"), Get<PointCollector>("Canvas").totalPoint));
        Assert.False(PlayerPrefs.HasKey("drived"));
        // Two seconds later the diamond button is usable. Spending the one diamond resumes play by
        // 3.1 seconds, moves target onto the next road and saves "drived".
        Do("wait 2");
        Assert.True(Get<Button>("ContinueWithDiamond").interactable);
        Do("tap ContinueWithDiamond", "wait 3.1");
        Assert.Equal((0, 1f), (PlayerPrefs.GetInt("Dias"), Time.timeScale));
        Assert.Equal(Road.NextRoad, target.myRoad.transform);
        Assert.True(PlayerPrefs.HasKey("drived"));

        // A second crash with no diamonds left disables the button and greys ContinueText; going
        // to the menu then must print no exception.
        Car.transform.position = new Vector3(target.transform.GetChild(0).position.x, 0, target.transform.position.z - 5);
        Do("wait 3");
        Assert.True(Shown("CrashScreen"));
        Assert.False(Get<Button>("ContinueWithDiamond").interactable);
        Assert.Equal(Color.gray, Get<Text>("ContinueText").color);
        Assert.DoesNotContain("Exception", Printed(() => Do("tap CrashMenu", "wait 1")));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void DrivingThroughADiamondPicksItUp()
    {
        Drive(("Car0", 1), ("Dias", 2));
        Alone(0).gameObject.SetActive(false);
        // The diamond is switched on, and the car is run through it from z 140 at speed 60. The
        // pickup adds one diamond, and its notice hides within 6 seconds.
        Road.Diamond.SetActive(true);
        Car.transform.position = new Vector3(0, 0, 140);
        Car.Speed = 60;
        Do("wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt("Dias"));
        Assert.False(Shown("Diamond"));
        Assert.True(Shown("DiamondNotice"));
        Do("wait 6");
        Assert.False(Shown("DiamondNotice"));
    }

    [Fact]
    public void AdsAreInitialisedAndTheBannerIsRemovedInTheMenu()
    {
        Launch(("Car0", 1));
        // Ads are initialised by the launch itself; the banner shown on pause is removed once the
        // menu loads.
        Assert.True(MobileAds.Initialized);
        Do("tap SpecialCheck", "tap StartButton", "wait 1", "tap PauseButton");
        BannerAd banner = Get<BannerAd>("AdObj");
        Assert.True(banner.HasAd);
        Do("tap MenuButton", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(banner.HasAd);
    }

    [Fact]
    public void TheSceneryMoves()
    {
        Launch();
        for (int i = 0; i < 8; i++) Do("tap RightArrow");
        Vector3 cam = Obj("CinemaCamera").transform.position, bird = Obj("Bird").transform.position, heli = Obj("Helicopter").transform.position;
        Quaternion rotor = Obj("Rotor").transform.localRotation;
        // Tilting DoorHinge to x 30 must show on SideDoor as z 330, which is -30 wrapped into 0 to
        // 360.
        Obj("DoorHinge").transform.localEulerAngles = new Vector3(30, 0, 0);
        Do("wait 1");
        Assert.NotEqual(cam, Obj("CinemaCamera").transform.position);
        Assert.NotEqual(bird, Obj("Bird").transform.position);
        // In one second the helicopter covers 10 units, to whole-number precision.
        Assert.Equal(10, (Obj("Helicopter").transform.position - heli).magnitude, 0);
        Assert.NotEqual(rotor, Obj("Rotor").transform.localRotation);
        Assert.Equal(330, Obj("SideDoor").transform.localEulerAngles.z, 3);
        // PressedKey ends tilted to x 40 and ReleasedKey ends at 0, each with its script switched
        // off.
        Assert.Equal((40f, false), (Obj("PressedKey").transform.localEulerAngles.x, Get<ButtonPress>("PressedKey").enabled));
        Assert.Equal((0f, false), (Obj("ReleasedKey").transform.localEulerAngles.x, Get<ButtonRelease>("ReleasedKey").enabled));

        Drive();
        Do("wait 1");
        CameraShake shake = Get<CameraShake>("Main Camera");
        Assert.False(shake.enabled);
        // With no camera assigned it takes the main camera and keeps that camera's rest position.
        Do("tap HudToggle", "tap SeatButton", "hold SeatUp", "wait 0.5", "release SeatUp", "tap SeatButton");
        (shake.camTransform, shake.worktime, shake.enabled) = (null, 0.5f, true);
        Do("wait 0.5");
        // After half a second of shaking, the camera is back at the 0.025 seat height set above.
        Assert.Equal(0.025, Obj("Main Camera").transform.localPosition.y, 0.002);
        Do("wait 1.5");
        Assert.True(Get<Image>("Fade").color.a < 1);
    }
}
