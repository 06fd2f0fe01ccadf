/*
 * Drives the main menu through scripted player input, then checks what the screen and the saved
 * PlayerPrefs show. Each test starts with Launch, which can be seeded with preference keys and
 * values. It then feeds Do steps such as tapping a named object, waiting a number of seconds,
 * dragging or pressing a key. Results are read back through Get, Text, Shown, Obj and Printed.
 * Keys like Budget, Dias and CarN carry state between the menu and PlayScene, so many checks
 * compare both the stored value and the label showing it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void ArrowsStepThroughTheGarage()
    {
        // Launch with no seeded keys acts as a first launch, and the garage labels are read only
        // after a 3.5 s wait.
        Launch();
        Do("wait 3.5");
        Assert.Equal(("KARTAL", "NA", "NA", "RACE"), (Text("CarName"), Text("CarPrice"), Text("CarDiamondPrice"), Text("RaceText")));
        // The stat bars are fractions of fixed maxima: a top speed of 160 gives 160 / 300 ≈ 0.533
        // and an acceleration of 3 gives 3 / 10 = 0.3.
        Assert.Equal(160 / 300f, Get<Image>("TopSpeedBar").fillAmount, 3);
        Assert.Equal(3 / 10f, Get<Image>("AccelerationBar").fillAmount, 3);
        // On the first car the left arrow is greyed and tapping it leaves KARTAL selected.
        Assert.Equal(Color.gray, Get<Image>("LeftArrow").color);
        Do("tap LeftArrow");
        Assert.Equal("KARTAL", Text("CarName"));

        Do("tap RightArrow", "wait 3.5");
        Assert.Equal(("DOGAN", "5000", "10", "UNLOCK"), (Text("CarName"), Text("CarPrice"), Text("CarDiamondPrice"), Text("RaceText")));
        Assert.Equal(175 / 300f, Get<Image>("TopSpeedBar").fillAmount, 3);
        Assert.Equal(Color.white, Get<Image>("LeftArrow").color);
        // Only the selected car's model is shown, so Car1 appears and Car0 is hidden.
        Assert.True(Shown("Car1") && !Shown("Car0"));

        // Five more taps reach the reward cars, which show an unlock message with the amount still
        // left instead of a price, and SpecialCheck stops taking raycasts there.
        Do("tap RightArrow", "tap RightArrow", "tap RightArrow", "tap RightArrow", "tap RightArrow");
        Assert.Equal("MAKE 1000 (1000 LEFT) DANGEROUS PASS TO UNLOCK THIS OLD GERMAN CAR!", Text("UnlockMsg"));
        Assert.False(Get<Image>("SpecialCheck").raycastTarget);
        Do("tap RightArrow");
        Assert.Equal("DRIVE 500 (500km LEFT) KM TO UNLOCK THIS OLD AMERICAN CAR!", Text("UnlockMsg"));
        Do("tap RightArrow");
        Assert.Equal("REACH BOZKIR TO UNLOCK THIS TIME SHIFTER!", Text("UnlockMsg"));
        // On the last car the right arrow greys, one more tap stays on ZAMAN MAKINESI, and
        // SpecialCheck does not open BuyPop.
        Assert.Equal(Color.gray, Get<Image>("RightArrow").color);
        Do("tap RightArrow", "tap SpecialCheck");
        Assert.Equal("ZAMAN MAKINESI", Text("CarName"));
        Assert.False(Shown("BuyPop"));
    }

    [Fact]
    public void FirstLaunchGrantsTheStarterAndSetsUpTheDevice()
    {
        Launch();
        // Launch() seeds nothing, so the starter car Car0 and the White and Black paints all read
        // 1 afterwards.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Car0", "White", "Black" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(PlayerPrefs.GetInt("Qual"), QualitySettings.GetQualityLevel());
        // The stored Qual is always applied to QualitySettings, and devices reporting over 3000 MB
        // of memory get level 2.
        if (SystemInfo.systemMemorySize > 3000) Assert.Equal(2, PlayerPrefs.GetInt("Qual"));
        Assert.Equal(PlayerPrefs.GetInt("Bloom") == 1, Get<UnityEngine.PostProcessing.PostProcessingBehaviour>("Main Camera").enabled);
        // Enumerable.Range(29, 6) covers Radio29 through Radio34.
        Assert.True(Enumerable.Range(29, 6).All(a => PlayerPrefs.GetInt("Radio" + a) == 1));
        Assert.Equal(Color.black, PlayerPrefsX.GetColor("carcol"));
        Assert.False(Shown("ContinueButton"));
    }

    [Fact]
    public void CarsAreBoughtWithDiamondsOrPoints()
    {
        Launch(("Car0", 1), ("Dias", 15), ("Budget", 12000));
        Do("tap RightArrow", "tap SpecialCheck");
        // With 15 diamonds and 12000 points seeded, Car1 costs 10 diamonds and leaves 5, and Car2
        // costs 10000 points, since 12000 − 2000 = 10000.
        Assert.Equal(("10", "5000"), (Text("BuyDiamondPrice"), Text("BuyPointPrice")));
        Do("tap BuyWithDiamonds");
        Assert.Equal((5, 1, "5", "RACE"), (PlayerPrefs.GetInt("Dias"), PlayerPrefs.GetInt("Car1"), Text("PlayerDiamonds"), Text("RaceText")));
        Assert.False(Shown("BuyPop"));

        // Only 5 diamonds remain, so buying Car2 with diamonds shows InsufficientFunds, writes no
        // Car2 key, and the notice is gone within 2.1 s.
        Do("tap RightArrow", "tap SpecialCheck", "tap BuyWithDiamonds");
        Assert.True(Shown("InsufficientFunds"));
        Assert.False(PlayerPrefs.HasKey("Car2"));
        Do("wait 2.1");
        Assert.False(Shown("InsufficientFunds"));
        Do("tap BuyWithPoints");
        Assert.Equal((2000, 1, "2000"), (PlayerPrefs.GetInt("Budget"), PlayerPrefs.GetInt("Car2"), Text("PlayerPoints")));
        // Buying a car also makes it CurrentCar.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentCar"));
    }

    [Fact]
    public void PaintIsPreviewedBoughtOrRevertedAndCarriedIntoTheGame()
    {
        Launch(("Car0", 1), ("Budget", 2500), ("White", 1), ("Black", 1));
        // Araba is taken from the Red button and is the material whose colour every later step
        // checks.
        Material car = Get<ColorChanger>("Red").Araba;
        Assert.True(Shown("RedLock") && !Shown("WhiteLock"));
        // An owned paint applies at once and is saved to carcol.
        Do("tap White");
        Assert.Equal((Color.white, Color.white), (car.color, PlayerPrefsX.GetColor("carcol")));
        // An unowned paint only previews on the car and tints ColorPop, and ColorNo puts back the
        // saved white.
        Do("tap Red");
        Assert.Equal((Color.red, Color.red), (car.color, Get<Image>("ColorPop").color));
        Do("tap ColorNo");
        Assert.Equal(Color.white, car.color);
        Assert.False(Shown("ColorPop"));

        // With 2500 points, red costs 2000 and leaves 500, and its lock icon disappears.
        Do("tap Red", "tap ColorYes");
        Assert.Equal((500, 1, "500"), (PlayerPrefs.GetInt("Budget"), PlayerPrefs.GetInt("Red"), Text("PlayerPoints")));
        Assert.False(Shown("RedLock"));

        // Blue is unaffordable with 500 left: it still previews, but InsufficientFunds shows
        // instead of ColorPop and the car returns to red within 1.1 s.
        Do("tap Blue");
        Assert.Equal(Color.blue, car.color);
        Assert.True(Shown("InsufficientFunds") && !Shown("ColorPop"));
        Do("wait 1.1");
        Assert.Equal(Color.red, car.color);
        Assert.False(Shown("InsufficientFunds"));

        // colorloader on PlayerCar carries the saved paint into PlayScene.
        Do("tap SpecialCheck", "tap StartButton", "wait 0.5");
        Assert.Equal(Color.red, Get<colorloader>("PlayerCar").InCarColor.color);
    }

    [Fact]
    public void PanelsOpenAndCloseAndTheOrbitCameraWorksOnlyWithNoneOpen()
    {
        Launch();
        OrbitCamera orbit = Get<OrbitCamera>("Main Camera");
        // A drag of 4 moves mouseX by 20 from its starting value; with Options or Shop open the
        // same drag leaves it unchanged, and closing the panel sets Work again.
        Do("drag 4 0");
        Assert.Equal(315.1291f + 20, orbit.mouseX, 2);
        foreach (string[] panel in new[] { new[] { "OptionsButton", "Options", "CloseOptions" }, new[] { "ShopButton", "Shop", "CloseShop" } })
        {
            Do("tap " + panel[0]);
            Assert.True(Shown(panel[1]));
            Do("drag 4 0");
            Assert.Equal(315.1291f + 20, orbit.mouseX, 2);
            Do("tap " + panel[2]);
            Assert.False(Shown(panel[1]));
            Assert.True(orbit.Work);
        }
        // On an owned car SpecialCheck opens CityPanel instead of BuyPop.
        Do("tap SpecialCheck");
        Assert.True(Shown("CityPanel"));
        Do("tap CloseCities");
        Assert.False(Shown("CityPanel"));
        Do("tap HazardPanelButton");
        Assert.True(Shown("HazardPanel"));
        // HazardPanelButton toggles its panel, so the second tap hides it.
        Do("tap HazardPanelButton");
        Assert.False(Shown("HazardPanel"));

        Do("tap OptionsButton");
        // Printed captures log output, so each link button is checked by the OpenURL line it
        // prints.
        string links = Printed(() => Do("tap Facebook", "tap Youtube", "tap Market"));
        Assert.Contains("OpenURL https://www.facebook.com/examplestudio/", links);
        Assert.Contains("OpenURL https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID", links);
        Assert.Contains("OpenURL market://dev?id=EXAMPLE_DEVELOPER_ID", links);
    }

    [Fact]
    public void TheCarOnShowBlinksLightsUpAndOpensItsRoof()
    {
        Launch();
        FlashMain flash = Get<FlashMain>("Car0");
        // Hazard lights swap materials: Flasher1 is on OpenMat 0.2 s after switching on and back
        // on CloseMat 0.5 s later.
        Do("tap HazardIcon", "wait 0.2");
        Assert.Same(flash.myflashers[0].OpenMat, Get<MeshRenderer>("Flasher1").material);
        Do("wait 0.5");
        Assert.Same(flash.myflashers[0].CloseMat, Get<MeshRenderer>("Flasher1").material);
        Do("tap HazardIcon");
        Assert.False(flash.Work);
        // Turned off while the lights come on one by one: the rest stay dark.
        Do("tap HazardIcon");
        // Steps frame by frame, for at most 60 frames, until Flasher0 lights, so the switch-off
        // lands mid-sequence.
        for (int i = 0; i < 60 && Get<MeshRenderer>("Flasher0").material != flash.myflashers[0].OpenMat; i++) Do("wait 0.0167");
        Do("tap HazardIcon", "wait 0.2");
        Assert.Same(flash.myflashers[0].CloseMat, Get<MeshRenderer>("Flasher1").material);

        // The icon position is kept to show that opening the headlights moves the icons.
        Vector2 icon = ((RectTransform)Obj("HazardIcon").transform).anchoredPosition;
        // After 5 s the headlights are open with Beam0 shown, the orbit camera sits at mouseX 270
        // and mouseY 6, and the camera is past x = 5.
        Do("tap HeadlightIcon", "wait 5");
        Assert.True(Get<Farlar>("Car0").open && Shown("Beam0"));
        Assert.Equal((270f, 6f), (Get<OrbitCamera>("Main Camera").mouseX, Get<OrbitCamera>("Main Camera").mouseY));
        Assert.True(Obj("Main Camera").transform.position.x > 5);
        Assert.NotEqual(icon, ((RectTransform)Obj("HazardIcon").transform).anchoredPosition);
        Do("tap HeadlightIcon");
        Assert.False(Shown("Beam0"));

        Do("tap SunRoofIcon", "wait 4");
        Assert.True(Get<SunRoof>("Car0").Open);
        Assert.Equal(Obj("GlassOpen").transform.position, Obj("RoofGlass").transform.position);
        Do("tap SunRoofIcon", "wait 4");
        Assert.False(Get<SunRoof>("Car0").Open);

        // Six right taps select Car6, whose BMWRoof needs up to 25 s and ends with MenteseAcisi at
        // 190.
        for (int i = 0; i < 6; i++) Do("tap RightArrow");
        Do("tap SunRoofIcon", "wait 25");
        BMWRoof bmw = Get<BMWRoof>("Car6");
        Assert.True(bmw.Open);
        Assert.Equal(190, bmw.MenteseAcisi);
        Do("tap SunRoofIcon", "wait 25");
        Assert.False(bmw.Open);
    }

    [Fact]
    public void ProgressUnlocksTheRewardCarsAndIsReportedOnce()
    {
        // Seeding Pass 1000, Driven 500 and LastFinished 10 unlocks Car6, Car7 and Car8 at launch.
        Launch(("Car0", 1), ("Pass", 1000), ("Driven", 500f), ("LastFinished", 10), ("PointTotal", 4200), ("RHour", 7325f));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Car6", "Car7", "Car8" }.Select(k => PlayerPrefs.GetInt(k)));
        Do("wait 4.5");
        // RHour 7325 shows as 122 minutes, matching 7325 / 60 = 122.08 truncated.
        Assert.Equal(("1000 DANGEROUS PASS", "4200 POINTS EARNED", "RADIO 122 MINUTES", "DRIVEN 500 KM"),
            (Text("StatPass"), Text("StatPoints"), Text("StatRadio"), Text("StatDriven")));
        string[] achievements = { "ACHIEVEMENT_PASS_1000_ID", "ACHIEVEMENT_DRIVEN_500_ID", "ACHIEVEMENT_FIRST_FINISH_ID", "ACHIEVEMENT_FINISH_10_ID" };
        // Each achievement reports progress 100, and both leaderboards receive the seeded totals.
        Assert.All(achievements, a => Assert.Contains("progress " + a + " 100", Social.Reported));
        Assert.Contains("score LEADERBOARD_PASS_ID 1000", Social.Reported);
        Assert.Contains("score LEADERBOARD_DRIVEN_ID 500", Social.Reported);

        // A trip to PlayScene and back to MainMenu must not report again, so the progress count
        // stays at 4.
        Do("tap SpecialCheck", "tap StartButton", "wait 0.5", "tap PauseButton", "tap MenuButton", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(4, Social.Reported.Count(r => r.StartsWith("progress")));

        // Pressing j removes the Car0 key.
        Do("key j");
        Assert.False(PlayerPrefs.HasKey("Car0"));
    }

    [Fact]
    public void APickedCityIsWhereTheDriveStarts()
    {
        // LastFinished 2 opens cities up to 3: CityStart defaults to 3, city 3 is white and city 4
        // grey.
        Launch(("Car0", 1), ("LastFinished", 2));
        Do("tap SpecialCheck", "wait 0.5");
        Assert.Equal(3, PlayerPrefs.GetInt("CityStart"));
        Assert.Equal(Color.white, Get<Image>("3").color);
        Assert.Equal(Color.gray, Get<Image>("4").color);
        // Tapping an open city stores it and moves CityHighlight onto it, while tapping locked
        // city 5 keeps CityStart at 1.
        Do("tap 1");
        Assert.Equal(1, PlayerPrefs.GetInt("CityStart"));
        Assert.Equal(Obj("1").transform.position, Obj("CityHighlight").transform.position);
        Do("tap 5");
        Assert.Equal(1, PlayerPrefs.GetInt("CityStart"));
        // Starting from city 1 puts the road at CityDistances[0] + 1.
        Do("tap StartButton", "wait 0.5");
        Assert.Equal(Scenes.CityDistances[0] + 1, Road.mydistance);
        Assert.Equal("4", Text("KmText"));
    }

    [Fact]
    public void ARewardedVideoGivesADiamondOrAPoint()
    {
        Launch(("Car0", 1));
        Assert.True(Shown("RewardButtons"));
        Do("tap VideoDiamond");
        Assert.Equal((1, "1"), (PlayerPrefs.GetInt("Dias"), Text("PlayerDiamonds")));
        // The 0.1 s wait separates the two rewards, and the point video leaves Dias at 1.
        Do("wait 0.1", "tap VideoPoint");
        Assert.Equal((1, "1"), (PlayerPrefs.GetInt("Budget"), Text("PlayerPoints")));
        Assert.Equal(1, PlayerPrefs.GetInt("Dias"));

        // WatchVideo in the pause menu also grants a diamond, shown in PauseDiamonds.
        Do("tap SpecialCheck", "tap StartButton", "wait 0.5", "tap PauseButton", "tap WatchVideo");
        Assert.Equal((2, "2"), (PlayerPrefs.GetInt("Dias"), Text("PauseDiamonds")));
    }

    [Fact]
    public void TheShopRefusesUnpaidPurchasesAndDeliversApprovedOnes()
    {
        Launch(("Car0", 1));
        // Without approval, neither purchase delivers anything.
        Do("tap ShopButton", "tap Buy_10dia", "tap Buy_noads");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Dias"), PlayerPrefs.GetInt("noads")));
        UnityEngine.Purchasing.UnityPurchasing.ApproveForTest("10dia");
        UnityEngine.Purchasing.UnityPurchasing.ApproveForTest("100points");
        // After approval, 10dia delivers only once, so the second tap leaves Dias at 10, and
        // 100points raises Budget to 100000.
        Do("tap Buy_10dia", "tap Buy_100points", "tap Buy_10dia");
        Assert.Equal((10, "10", 100000), (PlayerPrefs.GetInt("Dias"), Text("PlayerDiamonds"), PlayerPrefs.GetInt("Budget")));
        // AdObj stays shown until noads is bought.
        Assert.True(Shown("AdObj"));
        UnityEngine.Purchasing.UnityPurchasing.ApproveForTest("noads");
        Do("tap Buy_noads");
        Assert.Equal(1, PlayerPrefs.GetInt("noads"));
        Assert.False(Shown("AdObj"));
    }
}
