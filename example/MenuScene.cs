/*
 * Builds the main menu scene in code: one "GameEngine" object carries the menu scripts, and every
 * show car, canvas element, popup, colour swatch and scenery piece is created here and wired
 * straight into their fields. MainMenu makes the nine show cars through MenuCarObject, which reads
 * the parallel name and price tables by car index, and ends with MenuScenery for the moving
 * background. Popups and panels start hidden and their buttons call MenuEngine, Purchaser,
 * RewardAd and SunroofControl methods, so the menu's behaviour lives in those components while
 * this code only sets up what they point at.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Parallel tables indexed by car number 0 to 8: entry i of each names and prices Car i, so all
    /// three must keep nine entries to match the nine cars built below.
    /// </summary>
    static readonly string[] carNames = { "KARTAL", "DOGAN", "SAHIN", "TAKSI", "MURAT", "TOFAS", "ESKI ALMAN", "ESKI AMERIKAN", "ZAMAN MAKINESI" };
    static readonly int[] carPrices = { 0, 5000, 10000, 20000, 40000, 80000, 0, 0, 0 };
    static readonly int[] carDiamonds = { 0, 10, 20, 40, 60, 100, 0, 0, 0 };

    static void MainMenu()
    {
        // The menu object: scripts in the order Unity starts them.
        GameObject menu = Go("GameEngine");
        playservicemenu play = menu.AddComponent<playservicemenu>();
        MenuEngine me = menu.AddComponent<MenuEngine>();
        SunroofControl roofs = menu.AddComponent<SunroofControl>();
        Purchaser shop = menu.AddComponent<Purchaser>();
        RewardAd reward = menu.AddComponent<RewardAd>();
        // carMenu is the same material object given to every show car's body and to each swatch's
        // ColorChanger, and carGame is the one the play scene's colorloader receives, so these
        // fields all hold one shared reference each.
        me.CarMenu = carMenu;
        me.CarGame = carGame;
        me.playtexture = blank;
        // A fresh texture named "Lock" is the only locked-state image, while playtexture uses the
        // shared blank one.
        me.unlocktexture = new Texture { name = "Lock" };
        me.OrjinColor = Color.black;

        // The car on show and the orbit camera.
        // The cars face +x, so the headlights' view (mouseX 270) looks at their front.
        GameObject pivot = Go("CarPivot");
        pivot.transform.localEulerAngles = new Vector3(0, 90, 0);
        GameObject cam = Go("Main Camera", null, 0, 2, -6);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        me.corb = cam.AddComponent<OrbitCamera>();
        me.corb.target = pivot.transform;
        cam.AddComponent<PostProcessingBehaviour>();
        // Nine cars are built under the pivot and each is left inactive at the end of
        // MenuCarObject, so none is visible until something activates one.
        me.Cars = Array(9, i => MenuCarObject(i, pivot.transform));

        // The canvas.
        GameObject canvas = Ui("Canvas", null, 1280, 720);
        Transform c = canvas.transform;
        me.CarNameUI = Label("CarName", c);
        me.CarPriceUI = Label("CarPrice", c);
        me.carDiaPriceUI = Label("CarDiamondPrice", c);
        me.PlayerBudgetUI = Label("PlayerPoints", c);
        me.PlayerDiaUI = Label("PlayerDiamonds", c);
        me.dangerpass = Label("StatPass", c, "DANGEROUS PASS");
        me.pointearned = Label("StatPoints", c, "POINTS EARNED");
        me.radiolisten = Label("StatRadio", c, "RADIO");
        me.driven = Label("StatDriven", c, "DRIVEN");
        me.TS = Bar("TopSpeedBar", c, 300);
        me.Ac = Bar("AccelerationBar", c, 10);

        // The arrows step the shown car by -1 and +1; their PickColor components are added but
        // switched off.
        Button left = Btn("LeftArrow", c, () => me.ChangeCar(-1));
        Button right = Btn("RightArrow", c, () => me.ChangeCar(1));
        me.LButton = left;
        me.RButton = right;
        me.leftarrow = left.gameObject.AddComponent<PickColor>();
        me.rightArrow = right.gameObject.AddComponent<PickColor>();
        me.leftarrow.enabled = me.rightArrow.enabled = false;

        Button special = Btn("SpecialCheck", c, me.UnlockPlay);
        me.PlayUnlock = Ui("PlayIcon", special.transform).AddComponent<RawImage>();
        me.raceunlocktext = Label("RaceText", special.transform);
        me.UnlockBand = Hidden(Ui("UnlockBand", c));
        me.UnlockMsg = Label("UnlockMsg", me.UnlockBand.transform);

        me.buypop = Hidden(Ui("BuyPop", c));
        me.diapricebuy = Label("BuyDiamondPrice", me.buypop.transform);
        me.ptspricebuy = Label("BuyPointPrice", me.buypop.transform);
        // BuyCar(0) is the diamond purchase and BuyCar(1) the points purchase, matching the button
        // names; the insufficient-funds panel is a separate hidden sibling on the canvas.
        Btn("BuyWithDiamonds", me.buypop.transform, () => me.BuyCar(0));
        Btn("BuyWithPoints", me.buypop.transform, () => me.BuyCar(1));
        Btn("CloseBuy", me.buypop.transform, me.CloseBuyPop);
        me.insfunds = Hidden(Ui("InsufficientFunds", c));
        Label("InsufficientText", me.insfunds.transform, "NOT ENOUGH FUNDS");
        Btn("CloseFunds", me.insfunds.transform, me.CloseInfFund);

        me.colorPop = Hidden(Ui("ColorPop", c));
        me.colorPop.AddComponent<Image>();
        Label("ColorPrice", me.colorPop.transform, "2000");
        // buycancelcolor gets 1 for yes and 0 for no, and the "2000" price label is fixed text
        // here.
        Btn("ColorYes", me.colorPop.transform, () => me.buycancelcolor(1));
        Btn("ColorNo", me.colorPop.transform, () => me.buycancelcolor(0));

        Btn("OptionsButton", c, me.ToggleOptions);
        me.Options = Hidden(Ui("Options", c));
        Btn("Facebook", me.Options.transform, me.facebook);
        Btn("Youtube", me.Options.transform, me.Youtube);
        Btn("Market", me.Options.transform, me.Market);
        Btn("CloseOptions", me.Options.transform, me.ToggleOptions);

        me.CityPanel = Hidden(Ui("CityPanel", c));
        CityPanel cities = me.CityPanel.AddComponent<CityPanel>();
        // One button per city plus one, named "0", "1" and so on and spaced 90 apart from x =
        // -500, so button 3 sits at -230. Their onClick is empty, and the Cities textures are made
        // with the same count so entry i of both lines up.
        cities.CityUIs = Array(CityNames.Length + 1, i =>
        {
            Button b = Btn(i.ToString(), me.CityPanel.transform, () => { });
            b.transform.localPosition = new Vector3(-500 + 90 * i, 0, 0);
            return b.gameObject.AddComponent<PickColor>();
        });
        cities.Cities = Textures(CityNames.Length + 1);
        cities.CityImg = Ui("CityImage", me.CityPanel.transform).AddComponent<RawImage>();
        GameObject highlight = Ui("CityHighlight", me.CityPanel.transform);
        // CityVurgu's m is the Image on its own object, which is also the VurguArac transform
        // handed to CityPanel.
        highlight.AddComponent<CityVurgu>().m = highlight.AddComponent<Image>();
        cities.VurguArac = highlight.transform;
        Btn("StartButton", me.CityPanel.transform, me.StartGame);
        Btn("CloseCities", me.CityPanel.transform, me.ToggleCityPanel);

        me.ContinueButton = Btn("ContinueButton", c, me.continueGame).gameObject;
        me.DrivenKm = Label("ContinueKm", me.ContinueButton.transform);

        Btn("ShopButton", c, me.ShopToggle);
        me.ShopMenu = Hidden(Ui("Shop", c));
        // The foreach variable is fresh per iteration in C#, so each button's lambda buys its own
        // product id rather than the last one.
        foreach (string id in new[] { "10dia", "20dia", "50dia", "120dia", "5points", "10points", "100points", "noads" })
            Btn("Buy_" + id, me.ShopMenu.transform, () => shop.BuyProduct(id));
        Btn("CloseShop", me.ShopMenu.transform, me.ShopToggle);

        // Video(0) and Video(1) follow the diamond and point button names.
        reward.ToggleButtons = Hidden(Ui("RewardButtons", c));
        Btn("VideoDiamond", reward.ToggleButtons.transform, () => reward.Video(0));
        Btn("VideoPoint", reward.ToggleButtons.transform, () => reward.Video(1));

        Btn("HazardPanelButton", c, me.ToggleHaarders);
        me.hazarders = Hidden(Ui("HazardPanel", c));
        Label("HazardHelp", me.hazarders.transform, "HAZARD LIGHTS AND HEADLIGHTS");

        // Icon swaps a null action for an empty one, so the hazard and headlight icons do nothing
        // on click and only the sunroof icon calls into SunroofControl.
        me.hazar = Icon("HazardIcon", c, null);
        me.ligh = Icon("HeadlightIcon", c, null);
        me.sunr = Icon("SunRoofIcon", c, roofs.ToggleRoof);

        // Colour swatches, named by their colour keys, and the area that cancels painting.
        for (int i = 0; i < ColorKeys.Length; i++)
        {
            // Swatches are named by their colour keys and spaced 1.2 apart from x = -3, so six
            // keys would span -3 to 3. colorValues is read with the same index and needs at least
            // as many entries as ColorKeys; each swatch also gets a child named key plus "Lock".
            GameObject swatch = Go(ColorKeys[i], null, -3 + i * 1.2f, 0, -3);
            swatch.AddComponent<MeshRenderer>().sharedMaterial = Mat(colorValues[i]);
            ColorChanger changer = swatch.AddComponent<ColorChanger>();
            changer.Araba = carMenu;
            changer.InGame = carGame;
            changer.myengine = me;
            Go(ColorKeys[i] + "Lock", swatch.transform);
        }
        // Colorcanceler gets the same MenuEngine as the swatches.
        Go("PaintCover").AddComponent<Colorcanceler>().myengine = me;

        // The banner, shown by MenuEngine and kept across scenes.
        me.Ad = Hidden(Go("AdObj"));
        me.Ad.AddComponent<BannerAd>();
        me.Ad.AddComponent<initializeads>();
        // Purchaser's ads is the same hidden banner object that MenuEngine holds.
        shop.ads = me.Ad;

        // Scenery is built last and takes nothing from the menu engine.
        MenuScenery();
    }

    static MenuBar Bar(string name, Transform parent, float max)
    {
        // RefVal is the bar's full-scale value, 300 for top speed and 10 for acceleration.
        GameObject g = Ui(name, parent);
        MenuBar bar = g.AddComponent<MenuBar>();
        bar.m = g.AddComponent<Image>();
        bar.RefVal = max;
        return bar;
    }

    static Targetter Icon(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        Button b = Btn(name, parent, onClick ?? (() => { }));
        Targetter t = b.gameObject.AddComponent<Targetter>();
        t.UI_Element = (RectTransform)b.transform;
        return t;
    }

    static GameObject MenuCarObject(int i, Transform pivot)
    {
        GameObject car = Go("Car" + i, pivot);
        car.tag = "Player";
        MenuCar mc = car.AddComponent<MenuCar>();
        mc.Name = carNames[i];
        mc.Price = carPrices[i];
        mc.diamondprice = carDiamonds[i];
        // TS and Acc grow with the index: car 0 gets 160 and 3, car 8 gets 160 + 120 = 280 and 3 +
        // 5.6 = 8.6, both under the bars' 300 and 10.
        mc.TS = 160 + 15 * i;
        mc.Acc = 3 + i * 0.7f;
        GameObject body = Go("Body", car.transform);
        body.AddComponent<MeshRenderer>().sharedMaterial = carMenu;

        // Hazard lights.
        FlashMain flash = car.AddComponent<FlashMain>();
        // FlashMain owns a single side-flasher set whose two lamps sit at x = -0.8 and 0.8 and
        // hold an orange open and a grey closed material; it also receives the headlights below
        // through myheads.
        flash.WaitTimer = 0.5f;
        Flashers side = Go("Flashers", car.transform).AddComponent<Flashers>();
        side.OpenMat = Mat(new Color(1, 0.6f, 0));
        side.CloseMat = Mat(Color.gray);
        side.SlideTimer = 0.05f;
        side.FlashObjects = Array(2, k => Go("Flasher" + k, side.transform, k == 0 ? -0.8f : 0.8f, 0.5f, 2).AddComponent<MeshRenderer>());
        flash.myflashers = new[] { side };

        // Pop-up headlights.
        Farlar lights = car.AddComponent<Farlar>();
        // The headlight component and both beams start off while the lenses stay visible; colors
        // runs from transparent to opaque white.
        lights.enabled = false;
        lights.Beams = Array(2, k => Go("Beam" + k, car.transform, k == 0 ? -0.7f : 0.7f, 0.6f, 2.2f).transform);
        foreach (Transform beam in lights.Beams) beam.gameObject.SetActive(false);
        lights.Mercekler = Array(2, k => Go("Lens" + k, car.transform, k == 0 ? -0.7f : 0.7f, 0.6f, 2.1f).transform);
        lights.acilmaacisi = 30;
        lights.indirmeacisi = 20;
        lights.colors = new[] { new Color(1, 1, 1, 0), Color.white };
        lights.BeamColor = Mat(Color.white);
        lights.Mercek = Mat(Color.gray);
        flash.myheads = lights;

        Go("HazarIconPoint", car.transform, -1, 1.2f, 2);
        Go("LightsIcon", car.transform, 1, 1.2f, 2);
        Go("SunRoofPoint", car.transform, 0, 1.5f, 0);

        // Car 6 alone gets BMWRoof and every other car a SunRoof, so each car has exactly one roof
        // component; car 8 additionally gets the door.
        if (i == 6)
        {
            // The old German car folds its whole roof.
            BMWRoof roof = car.AddComponent<BMWRoof>();
            roof.OnParca = Go("FrontPiece", car.transform, 0, 1.3f, 0.5f).transform;
            roof.OnParcaAcikPos = Go("FrontOpen", car.transform, 0, 1.1f, -0.2f).transform;
            roof.OnParcaKapaliPos = Go("FrontClosed", car.transform, 0, 1.3f, 0.5f).transform;
            roof.AnaParca = Go("MainPiece", car.transform, 0, 1.3f, 0).transform;
            // Both of AnaParca's position fields refer to AnaParca itself, while the front and
            // rear pieces get separate open and closed markers.
            roof.AnaParcaAcikP = roof.AnaParcaKapaliP = roof.AnaParca;
            roof.ArkaParca = Go("RearPiece", car.transform, 0, 1.3f, -0.5f).transform;
            roof.ArkaParcaAcik = Go("RearOpen", car.transform, 0, 1.1f, -0.9f).transform;
            roof.ArkaParcaKapali = Go("RearClosed", car.transform, 0, 1.3f, -0.5f).transform;
            roof.Bagaj = Go("Boot", car.transform, 0, 1, -1.8f).transform;
            roof.AnaMentese = Go("MainHinge", car.transform, 0, 1.2f, -1.2f).transform;
            // ToplamaMentese hangs from AnaMentese rather than from the car, so it moves with that
            // hinge.
            roof.ToplamaMentese = Go("FoldHinge", roof.AnaMentese, 0, 0, 0.3f).transform;
        }
        else
        {
            SunRoof roof = car.AddComponent<SunRoof>();
            roof.Glass = Go("RoofGlass", car.transform, 0, 1.4f, 0.3f).transform;
            // GlassClosedPos is placed at the glass's own starting spot, and the open marker sits
            // lower and further back.
            roof.GlassClosedPos = Go("GlassClosed", car.transform, 0, 1.4f, 0.3f).transform;
            roof.GlassOpenPos = Go("GlassOpen", car.transform, 0, 1.35f, -0.5f).transform;
        }
        if (i == 8)
        {
            // The time shifter's gull-wing door follows its hinge.
            Transform hinge = Go("DoorHinge", car.transform, -0.8f, 1.2f, 0).transform;
            Go("SideDoor", hinge).AddComponent<DMCSideDoor>().MenteseBaba = hinge;
        }
        // Deactivated only after every child and component is attached.
        car.SetActive(false);
        return car;
    }

    static void MenuScenery()
    {
        // Each background piece carries its own three-point path: the cinema camera and the bird
        // get points under the scenery object, the helicopter's MotionPath gets points under its
        // track object.
        GameObject scenery = Go("Scenery");
        ERTutorial tutorial = scenery.AddComponent<ERTutorial>();
        tutorial.linkText = new[] { "HOW TO PLAY" };
        tutorial.links = new[] { "https://example.com/howto" };

        CamCast cast = Go("CinemaCamera", scenery.transform).AddComponent<CamCast>();
        cast.Path = Points(scenery.transform, new Vector3(-20, 5, -20), new Vector3(0, 8, -25), new Vector3(20, 5, -20));
        cast.speed = 0.05f;
        cast.lookLine = true;

        follower bird = Go("Bird", scenery.transform).AddComponent<follower>();
        bird.path = Points(scenery.transform, new Vector3(-30, 15, 10), new Vector3(0, 18, 20), new Vector3(30, 15, 10));

        GameObject track = Go("HelicopterPath", scenery.transform);
        MotionPath motion = track.AddComponent<MotionPath>();
        motion.controlPoints = Points(track.transform, new Vector3(-40, 30, 40), new Vector3(0, 35, 60), new Vector3(40, 30, 40));
        GameObject heli = Go("Helicopter", scenery.transform);
        FollowMotionPath fly = heli.AddComponent<FollowMotionPath>();
        // The helicopter follows the MotionPath component rather than raw points, looping at speed
        // 10, while its rotor child spins with rotateVal 720.
        fly.motionPath = motion;
        fly.speed = 10;
        fly.loop = true;
        Go("Rotor", heli.transform, 0, 1, 0).AddComponent<RotorRotator>().rotateVal = 720;

        Go("PressedKey", scenery.transform).AddComponent<ButtonPress>();
        GameObject released = Go("ReleasedKey", scenery.transform);
        // Only the released key is tilted, 40 degrees about x, so the two key objects start in
        // different poses.
        released.transform.localEulerAngles = new Vector3(40, 0, 0);
        released.AddComponent<ButtonRelease>();
    }
}
