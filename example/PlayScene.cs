/*
 * Builds the driving scene: a canvas, a RoadEngine fed with 22 road segments, fixed roadside
 * objects, sun, fog and sky, nine traffic cars, the player car with its camera and dashboard,
 * three radio stations and the HUD. Each builder creates objects and assigns them into component
 * fields. PlayScene makes the canvas first so the later builders can put labels, pads and panels
 * on it. Many parts start hidden or disabled and are left for the components holding them to show.
 */
using System;
using System.IO;
using Crosstales.Radio;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// One lane count per road segment, each 2, 3 or 4; the array length decides how many segments
    /// are built, here 22, and a 2-lane segment puts its accident at x = 1.7 instead of 3.4.
    /// </summary>
    static readonly int[] roadLanes = { 3, 2, 4, 3, 4, 2, 3, 4, 3, 3, 4, 2, 3, 4, 3, 2, 4, 3, 3, 4, 2, 3 };

    static void PlayScene()
    {
        GameObject canvas = Ui("Canvas", null, 1280, 720);
        Transform c = canvas.transform;

        // The road engine and its segments, each 500 units long.
        GameObject engineObj = Go("RoadEngine");
        RoadEngine road = engineObj.AddComponent<RoadEngine>();
        // Segment i is built from roadLanes[i], so adding an entry adds a segment.
        road.Roads = Array(roadLanes.Length, RoadSegment);
        road.roadfloor = 0;
        road.roadceil = 9;
        road.limit1 = 20;
        road.limit2 = 40;
        // Distances and Cities are the shared city tables themselves, and cityImg has one texture
        // per city, one fewer than the menu's city panel makes.
        road.Distances = CityDistances;
        road.Cities = CityNames;
        road.cityImg = Textures(CityNames.Length);
        road.Sewer = Go("Sewer").transform;
        road.Zemin = Go("Ground").transform;
        road.Daratl1 = Hidden(Go("Landscape1"));
        road.Daratl2 = Hidden(Go("Landscape2"));
        // The sign's city name and distance are TextMesh children of a hidden object, so the
        // host's show command, which lists only active objects, leaves them out until the sign
        // appears.
        road.TabelaObj = Hidden(Go("DistanceSign", null, 8, 3, 200));
        road.cityName = Go("SignCity", road.TabelaObj.transform).AddComponent<TextMesh>();
        road.cityKM = Go("SignKm", road.TabelaObj.transform).AddComponent<TextMesh>();
        road.KM = Label("KmText", c, "0");
        road.PTS = Label("PointsText", c, "0");

        road.UnlockedObj = Hidden(Ui("CityUnlocked", c));
        // The city-unlocked banner's RawImage is the alpharef for both alphafixers, one on the
        // name Text and one on the photo, so both follow that one image.
        SleepwithAlpha banner = road.UnlockedObj.AddComponent<SleepwithAlpha>();
        banner.myelement = road.UnlockedObj.AddComponent<RawImage>();
        road.unlockedcityname = Label("UnlockedCityName", road.UnlockedObj.transform);
        alphafixer fixName = road.unlockedcityname.gameObject.AddComponent<alphafixer>();
        fixName.myt = road.unlockedcityname;
        fixName.alpharef = banner.myelement;
        road.cityfoto = Ui("CityPhoto", road.UnlockedObj.transform).AddComponent<RawImage>();
        alphafixer fixPhoto = road.cityfoto.gameObject.AddComponent<alphafixer>();
        fixPhoto.myraw = road.cityfoto;
        fixPhoto.alpharef = banner.myelement;

        // Diamonds, radars and the hazard warning sit at fixed places: the road is moved back
        // under them on every segment.
        road.Diamond = Hidden(Go("Diamond", null, 0, 0.5f, 150));
        // The diamond's trigger sphere has radius 1.5 at z = 150; the radar sign and the radar sit
        // at 100 and 250, and their HUD warnings are labels kept hidden.
        road.Diamond.AddComponent<Diamond>();
        SphereCollider gem = road.Diamond.AddComponent<SphereCollider>();
        gem.isTrigger = true;
        gem.radius = 1.5f;
        road.Tabela = Hidden(Go("RadarSign", null, 8, 2, 100));
        road.Radar = Hidden(Go("Radar", null, 8, 2, 250));
        road.RadarUI = Hidden(Label("RadarWarning", c, "RADAR").gameObject);
        road.HazardIcon = Hidden(Label("HazardWarning", c, "ACCIDENT AHEAD").gameObject);

        GameObject sunObj = Go("Sun", null, 0, 100, 0);
        Light sun = sunObj.AddComponent<Light>();
        road.fogger = Go("Fog").AddComponent<FogChanger>();
        road.fogger.Sunset = Mat(Color.white);
        road.fogger.Daytime = Mat(Color.white);
        // The same Light goes to the fog changer and the sky, so both work with one sun.
        road.fogger.sun = sun;
        road.fogger.daycolor = new Color(0.7f, 0.8f, 0.9f);
        road.fogger.sunsetcolor = new Color(0.9f, 0.6f, 0.4f);
        road.fogger.FogColor = new Color(0.8f, 0.8f, 0.8f);
        road.fogger.sunclear = Color.white;
        road.fogger.sunsunset = new Color(1, 0.7f, 0.5f);
        ColorFixer sky = Go("Sky").AddComponent<ColorFixer>();
        sky.myRoadEngine = road;
        sky.sun = sun;
        sky.SKyMat = Mat(Color.white);
        // Five sky values and five-entry colour tables, indexed alike: fog colour i = 0 is (0.7,
        // 0.8, 0.9) and i = 4 is (0.9, 0.8, 0.7), while sun colour falls in green from 1 to 0.8.
        sky.skyvalues = new[] { 1, 0.8f, 1.2f, 0.9f, 1.1f };
        sky.FogColor = Array(5, i => new Color(0.7f + i * 0.05f, 0.8f, 0.9f - i * 0.05f));
        sky.SunColor = Array(5, i => new Color(1, 1 - i * 0.05f, 0.9f));

        // Nine traffic cars placed 45 apart from z = 40: car 0 at 40, car 8 at 400.
        road.TrafficCars = Array(9, TrafficCar);

        // The player car takes the canvas for its pads and dashboard labels; the lone Light named
        // Farlar starts disabled.
        PlayerCar(c);
        Go("Farlar", null, 0, 1, 5).AddComponent<Light>().enabled = false;
        Stations();
        Hud(canvas, road);
    }

    static Transform RoadSegment(int i)
    {
        // Each segment starts hidden, with six path points 100 apart along z, from 0 to 500, which
        // is the 500-unit length.
        GameObject seg = Hidden(Go("Road" + i));
        GetPath path = seg.AddComponent<GetPath>();
        path.laner = roadLanes[i];
        path.Path = Points(seg.transform, Array(6, k => new Vector3(0, 0, 100 * k)));
        RoadEnv env = seg.AddComponent<RoadEnv>();
        env.Envs = new[] { Go("Trees", seg.transform, 12, 0, 250), Go("Fields", seg.transform, -12, 0, 250) };
        // The accident marker is tagged AccidentZone and hidden 320 along the segment, with a
        // sphere of radius 1.5 that is not set as a trigger.
        env.Kaza = Hidden(Go("Accident", seg.transform, path.laner == 2 ? 1.7f : 3.4f, 0.5f, 320));
        env.Kaza.tag = "AccidentZone";
        env.Kaza.AddComponent<SphereCollider>().radius = 1.5f;
        return seg.transform;
    }

    static GameObject TrafficCar(int i)
    {
        // Kinematic, so its Rigidbody is not moved by physics forces; the AIC gets speed limits 14
        // and 22.
        GameObject car = Hidden(Go("Traffic" + i, null, 0, 0, 40 + 45 * i));
        car.AddComponent<Rigidbody>().isKinematic = true;
        AIC ai = car.AddComponent<AIC>();
        ai.SpeedLimits = new float[] { 14, 22 };
        GameObject body = Go("Body", car.transform);
        body.AddComponent<SphereCollider>().radius = 1;
        MeshRenderer paint = body.AddComponent<MeshRenderer>();
        paint.sharedMaterial = Mat(Color.red);
        ai.bodyColor = paint.material;
        // Sensors: the front one at z = 4 and the sides at x = 3.4 and -3.4, each a trigger of
        // radius 1.5.
        GameObject front = Go("FrontSensor", body.transform, 0, 0, 4);
        ai.ug = front.AddComponent<AIFrontTrigger>();
        SphereCollider sense = front.AddComponent<SphereCollider>();
        sense.isTrigger = true;
        sense.radius = 1.5f;
        GameObject rightSide = Go("RightSensor", body.transform, 3.4f, 0, 0);
        ai.myRight = rightSide.AddComponent<AiRightTrigger>();
        Trigger(rightSide);
        GameObject leftSide = Go("LeftSensor", body.transform, -3.4f, 0, 0);
        leftSide.AddComponent<AiLeftTrigger>();
        Trigger(leftSide);
        // Turn signals sit at x = 0.8 and -0.8 behind the body and start disabled.
        ai.RightSignal = Signal("RightSignal", body.transform, 0.8f);
        ai.LeftSignal = Signal("LeftSignal", body.transform, -0.8f);
        ai.myPlate = Go("Plate", body.transform, 0, 0.3f, -2).AddComponent<TextMesh>();
        // Plates run from "34 AB 100" for car 0 to "34 AB 108" for car 8.
        ai.myPlate.text = "34 AB " + (100 + i);
        return car;
    }

    static void Trigger(GameObject g)
    {
        // Same 1.5 radius as the front sensor, so all three sensors share one size.
        SphereCollider s = g.AddComponent<SphereCollider>();
        s.isTrigger = true;
        s.radius = 1.5f;
    }

    static TrafficSignal Signal(string name, Transform parent, float x)
    {
        GameObject g = Go(name, parent, x, 0.5f, -2);
        // The signal component starts disabled with a grey material, and its bulb child is hidden.
        TrafficSignal s = g.AddComponent<TrafficSignal>();
        s.enabled = false;
        s.SignalMat = Mat(Color.gray);
        s.OpenColor = new Color(1, 0.6f, 0);
        s.CLoseColor = Color.gray;
        Hidden(Go(name + "Bulb", g.transform));
        return s;
    }

    static void PlayerCar(Transform canvas)
    {
        GameObject car = Go("PlayerCar", null, 0, 0, 2);
        // The only object tagged Player in this scene, which the HUD's FlashButton looks up at tap
        // time.
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        car.AddComponent<SphereCollider>().radius = 1;
        PathFollover pf = car.AddComponent<PathFollover>();
        // The path starts empty.
        pf.myPath = new Transform[0];
        pf.VerticalRotator = Go("FrontWheels", car.transform).transform;
        // Limit 30 goes to the front-wheel rotator and 3 to the body rotator; des is a target 10
        // ahead of the car.
        pf.VerticalRotatorLimit = 30;
        pf.HorRotator = Go("Body", car.transform).transform;
        pf.HorRotatorLimit = 3;
        pf.des = Go("Target", car.transform, 0, 0, 10).transform;
        pf.GearCount = 5;
        pf.MaxSpeed = 200;
        pf.EngineTorq = 40;
        pf.BrakeForce = 60;
        pf.Yigilma = 2;
        pf.MinEngineRpm = 900;
        pf.MaxEngineRpm = 7000;
        pf.maxWindSound = 0.6f;
        pf.CabinSoundStartSpeed = 80;
        pf.GearShiftTime = 0.3f;
        pf.YOffset = 0.5f;
        GameObject sounds = Go("Sounds", car.transform);
        pf.engineSoundTurbo = Sound(sounds, 2, true);
        pf.engineSoundCabin = Sound(sounds, 2, true);
        pf.WindSound = Sound(sounds, 2, true);
        pf.GearSound = Sound(sounds, 0.3f);
        pf.ImpactSound = Sound(sounds, 0.5f);

        GameCarPick pick = car.AddComponent<GameCarPick>();
        // Nine hidden interiors, one per show-car index 0 to 8, matching the menu's nine cars.
        pick.Cars = Array(9, i => Hidden(Go("Interior" + i, car.transform)));
        GameObject hands = Go("Hands", car.transform);
        hands.AddComponent<HandToggle>();
        Go("HandModel", hands.transform);
        // carGame is the same material the menu's ColorChanger components receive as InGame.
        car.AddComponent<colorloader>().InCarColor = carGame;

        // The camera is a child of the car at its origin, so it travels with it.
        GameObject cam = Go("Main Camera", car.transform, 0, 0, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<MobileColorGrading>();
        ChamRotator look = cam.AddComponent<ChamRotator>();
        // Pads take screen rectangles within the 1280-wide canvas, all from y = 0: gas 1080 to
        // 1280 across and 250 high, steering 0 to 300 and 250 high, radio 500 to 780 and 120 high.
        look.gaspos = Pad("GasPad", canvas, new Rect(1080, 0, 200, 250));
        look.strpos = Pad("SteerPad", canvas, new Rect(0, 0, 300, 250));
        look.rdpos = Pad("RadioPad", canvas, new Rect(500, 0, 280, 120));
        CameraShake shake = cam.AddComponent<CameraShake>();
        shake.camTransform = cam.transform;
        shake.worktime = 1;

        HudnRadio hud = car.AddComponent<HudnRadio>();
        hud.SpeedText = Label("SpeedText", canvas);
        // RadioOnOffText and RadioName are one label, so writes through either show in the same
        // place.
        hud.RadioOnOffText = Label("RadioName", canvas, "Radio Off");
        hud.RadioName = hud.RadioOnOffText;
        hud.SongName = Label("SongName", canvas);
        hud.RadioSpendedMB = Label("RadioMB", canvas);
        hud.Steering = Go("SteeringWheel", car.transform, 0, -0.3f, 0.5f).transform;
        hud.RPMMeter = Go("RpmNeedle", car.transform).transform;
        hud.SpeedoMeter = Go("SpeedNeedle", car.transform).transform;
        hud.RPMFill = Ui("RpmGauge", canvas).AddComponent<Image>();
        hud.SpeedFill = Ui("SpeedGauge", canvas).AddComponent<Image>();
        // Dial limits: steering wheel 120, both needles 240.
        hud.MaxSteerAngle = 120;
        hud.MaxSpeedAngle = 240;
        hud.MaxRPMAngle = 240;
        hud.radioParaSound = Sound(Go("Static", car.transform), 1, true);
    }

    static GUITexture Pad(string name, Transform canvas, Rect inset)
    {
        GUITexture t = Ui(name, canvas).AddComponent<GUITexture>();
        t.pixelInset = inset;
        return t;
    }

    static void Stations()
    {
        GameObject radios = Go("InGameStations");
        radios.tag = "Radios";
        // Station URLs are file paths in a stations folder beside the running program, and two
        // stations share one file.
        string dir = Path.Combine(AppContext.BaseDirectory, "stations");
        string[] names = { "Highway FM", "Dead Air FM", "Night FM" };
        string[] files = { "Night Drive.ogg", "Missing.ogg", "Night Drive.ogg" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject s = Hidden(Go("Station" + i, radios.transform));
            s.AddComponent<AudioSource>();
            RadioPlayer player = s.AddComponent<RadioPlayer>();
            player.Station.Name = names[i];
            player.Station.Url = Path.Combine(dir, files[i]);
            player.Station.Bitrate = 320;
        }
    }

    static void Hud(GameObject canvas, RoadEngine road)
    {
        Transform c = canvas.transform;
        // The HUD controls live on the canvas object itself, alongside the scalers and the point
        // collector.
        RadioHudControls hud = canvas.AddComponent<RadioHudControls>();
        canvas.AddComponent<PointCollector>();
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<Scaler>();
        hud.efectColor = new Color(0.8f, 0.75f, 0.7f);
        hud.NonEfectColor = new Color(0.6f, 0.6f, 0.6f);

        // The panel is created at 104 by 67, the same as the height and width changers' targets,
        // so it starts at its target size.
        GameObject panel = Ui("HudPanel", c, 104, 67);
        hud.BackGroundHeight = panel.AddComponent<HeightChanger>();
        hud.BackGroundHeight.TargetVal = 67;
        hud.BackGroundWidth = panel.AddComponent<WidthChanger>();
        hud.BackGroundWidth.TargetVal = 104;
        Button toggle = Btn("HudToggle", panel.transform, hud.Toggle);
        hud.ToggleButton = toggle.gameObject.AddComponent<HudButtonRotator>();
        hud.HudTimerUI = Ui("HudTimer", panel.transform).AddComponent<Image>();
        hud.HudTimerUI.fillAmount = 0;
        // ToggleSleepers holds the volume slider and ToggleItems the radio, cruise and seat
        // buttons; both start hidden.
        hud.ToggleSleepers = Hidden(Ui("PanelItems", panel.transform));
        hud.ToggleItems = Hidden(Ui("PanelButtons", panel.transform));
        Transform items = hud.ToggleSleepers.transform, buttons = hud.ToggleItems.transform;

        hud.RadioIcon = Btn("RadioButton", buttons, hud.RadioToggle).gameObject.AddComponent<RawImage>();
        GameObject strip = Ui("RadioStrip", panel.transform);
        strip.AddComponent<RadioButtonSlider>();
        hud.SlidingButtons = Hidden(Ui("StationButtons", strip.transform)).transform;
        Btn("NextStation", hud.SlidingButtons, () => hud.NextStation(1));
        Btn("PrevStation", hud.SlidingButtons, () => hud.NextStation(-1));
        hud.CruiseMenuIcon = Btn("CruiseButton", buttons, hud.CruiseControl).gameObject.AddComponent<RawImage>();
        hud.seatImage = Btn("SeatButton", buttons, hud.SeatModeToggle).gameObject.AddComponent<RawImage>();
        hud.VolSlider = Ui("Volume", items);
        // The listener is attached before the value is set to 1, so that first assignment already
        // happens with VolumeChanger wired. The host's slide command on "Volume" sets this same
        // value once its panel is visible.
        hud.VolSlider.AddComponent<Slider>().onValueChanged.AddListener(v => hud.VolumeChanger());
        hud.VolSlider.GetComponent<Slider>().value = 1;

        hud.SeatHud = Hidden(Ui("SeatHud", c));
        string[] seatNames = { "SeatBack", "SeatForward", "SeatDown", "SeatUp" };
        int[] seatMoves = { -1, 1, -2, 2 };
        for (int i = 0; i < 4; i++)
        {
            // move is copied per iteration because a lambda capturing the for variable i would see
            // its final value 4; SeatUp thus holds MoveSeat(2), and every button releases through
            // ReleaseSeat.
            int move = seatMoves[i];
            // These are the hold controls the host's hold and release commands drive, once SeatHud
            // is shown.
            HoldControl hold = Ui(seatNames[i], hud.SeatHud.transform).AddComponent<HoldControl>();
            hold.down.AddListener(() => hud.MoveSeat(move));
            hold.up.AddListener(hud.ReleaseSeat);
        }
        RawImage cruiseCar = Ui("CarCruiseObject", c).AddComponent<RawImage>();
        cruiseCar.enabled = false;

        Btn("PauseButton", c, hud.pauseToggle);
        hud.PauseMenu = Hidden(Ui("PauseMenu", c));
        Transform pause = hud.PauseMenu.transform;
        Btn("ResumeButton", pause, hud.pauseToggle);
        Btn("MenuButton", pause, hud.returntomenu);
        Btn("RestartButton", pause, hud.Restart);
        hud.PlayerPoint = Label("PausePoints", pause);
        hud.playerDias = Label("PauseDiamonds", pause);
        hud.nextcitykm = Label("PauseNextCity", pause);
        hud.drivenkm = Label("PauseDriven", pause);
        hud.earnedPoints = Label("PauseEarned", pause);
        // A second RewardAd, separate from the menu's, whose hidden WatchVideo button asks for
        // Video(0).
        RewardAd reward = Ui("RewardVideo", pause).AddComponent<RewardAd>();
        reward.ToggleButtons = Hidden(Btn("WatchVideo", pause, () => reward.Video(0)).gameObject);

        hud.CountImage = Hidden(Ui("Countdown", c));
        hud.ctText = Label("CountdownText", hud.CountImage.transform, "3");

        hud.CrashScreen = Hidden(Ui("CrashScreen", c));
        Transform crash = hud.CrashScreen.transform;
        // Crash texts in order: diamonds, next city, driven and earned.
        hud.crashTexts = new[] { Label("CrashDiamonds", crash), Label("CrashNextCity", crash), Label("CrashDriven", crash), Label("CrashEarned", crash) };
        hud.CountImg = Ui("CrashTimer", crash).AddComponent<Image>();
        hud.CountinueBut = Btn("ContinueWithDiamond", crash, hud.ContinueWithDia);
        Text contText = Label("ContinueText", hud.CountinueBut.transform, "CONTINUE");
        Ui("ContinueDiamondIcon", contText.transform).AddComponent<Image>();
        Btn("CrashMenu", crash, hud.returntomenu);
        Btn("CrashRestart", crash, hud.Restart);
        hud.Safeimg = Ui("SafeImage", crash);

        hud.DiamondUI = Hidden(Label("DiamondNotice", c, "+1 DIAMOND").gameObject);
        hud.DiamondUI.AddComponent<waitndisable>();
        // A full-canvas Image that LoseAlpha is given.
        GameObject fade = Ui("Fade", c, 1280, 720);
        fade.AddComponent<LoseAlpha>().m = fade.AddComponent<Image>();
        // The Player lookup runs at tap time, not build time; if it throws, the host's Run prints
        // the exception and the frame still steps.
        Btn("FlashButton", c, () => GameObject.FindGameObjectWithTag("Player").GetComponent<PathFollover>().Flashing());
    }
}
