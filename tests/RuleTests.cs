/*
 * Checks road, gear and persistence rules, partly by calling Road.ChangeRoad directly after Drive
 * and reading the Road and Car statics, partly through the scripted menu input the menu tests use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void DiamondsRadarsAndFogComeOnlyAfterFiveKm()
    {
        Drive();
        bool early = false, diamond = false, radarAfterSign = true, sign = false, fog = false;
        // Over 150 road pieces nothing extra may appear within the first 5 km, each kind must
        // appear somewhere later, and a radar with its RadarUI must follow every sign on the next
        // piece.
        for (int i = 0; i < 150; i++)
        {
            bool signBefore = Road.Tabela.activeSelf;
            Road.ChangeRoad();
            bool extras = Road.Diamond.activeSelf || Road.Tabela.activeSelf || Road.Radar.activeSelf || Road.fogger.changing;
            if (Road.mydistance <= 5) early |= extras;
            diamond |= Road.Diamond.activeSelf;
            sign |= Road.Tabela.activeSelf;
            if (signBefore) radarAfterSign &= Road.Radar.activeSelf && Road.RadarUI.activeSelf;
            fog |= Road.fogger.changing;
        }
        Assert.False(early);
        Assert.True(diamond && sign && radarAfterSign && fog);
    }

    [Fact]
    public void TheDistanceSignCountsFivesFromTenKmOutThenTwos()
    {
        Drive();
        Dictionary<float, string> signs = new Dictionary<float, string>();
        while (Road.mydistance < 40)
        {
            Road.ChangeRoad();
            // Records the cityKM text for each distance, or null when no sign is up.
            signs[Road.mydistance] = Road.TabelaObj.activeSelf ? Road.cityKM.text : null;
        }
        // Signs appear only on even distances here: 30 shows a bare "10", 32 and 34 show "8 KM"
        // and "6 KM", and 26 shows "4 KM".
        Assert.Equal(("10", null, "8 KM", null, "6 KM"), (signs[30], signs[31], signs[32], signs[33], signs[34]));
        Assert.Equal((null, "4 KM", null), (signs[25], signs[26], signs[27]));
    }

    [Fact]
    public void GearsSplitTheTopSpeedInTriangularStepsAndShiftOneAtATime()
    {
        Drive();
        // The limits split the top gear's 133.333 by triangular numbers: 133.333 / 10 × 1, 3, 6
        // and 10 gives 13.333, 40, 80 and 133.333.
        Assert.Equal(new[] { 13.333f, 40, 80, 133.333f }, Car.GearSpeedTopLimits, (a, b) => Mathf.Abs(a - b) < 0.01f);
        // Speed 100 lies in the fourth band, yet the gear is 1 after one frame and 3 after another
        // second, so it climbs instead of jumping.
        Car.Speed = 100;
        Do("wait 0.0167");
        Assert.Equal(1, Car.currentGear);
        Do("wait 1");
        Assert.Equal(3, Car.currentGear);
    }

    [Fact]
    public void ALaterLaunchRestoresTheSavedPaintAndBloomAndOnlyTheFirstCity()
    {
        Launch(("Car0", 1), ("Colored", 1), ("carcol", Color.blue), ("Bloom", 0));
        Assert.Equal(Color.blue, Get<ColorChanger>("Red").Araba.color);
        Assert.False(Get<UnityEngine.PostProcessing.PostProcessingBehaviour>("Main Camera").enabled);
        // Radio keys are written only on a first launch.
        Assert.False(PlayerPrefs.HasKey("Radio0"));
        Do("tap SpecialCheck", "wait 0.5");
        // With no LastFinished, only the first city is open, so CityStart is 0 and city 1 is grey.
        Assert.Equal(0, PlayerPrefs.GetInt("CityStart"));
        Assert.Equal(Color.gray, Get<Image>("1").color);
    }

    [Fact]
    public void ATapOnThePaintCoverKeepsTheColourForHalfASecond()
    {
        Launch(("Car0", 1), ("White", 1));
        Material car = Get<ColorChanger>("White").Araba;
        // PaintCover blocks paint taps for half a second, so the first White tap leaves the car
        // black and the tap after 0.5 s applies.
        Do("tap PaintCover", "tap White");
        Assert.Equal(Color.black, car.color);
        Do("wait 0.5", "tap White");
        Assert.Equal(Color.white, car.color);
    }

    [Fact]
    public void NoAdsSkipsTheInterstitialAndTheBanner()
    {
        Launch(("Car0", 1), ("FirstPlay", 1), ("noads", 1));
        // With noads set, pausing loads no interstitial, requests no banner, and play stays in
        // PlayScene.
        string printed = Printed(() => Do("tap SpecialCheck", "tap StartButton", "wait 0.5", "tap PauseButton", "wait 0.2"));
        Assert.Equal("PlayScene", Application.loadedLevelName);
        Assert.DoesNotContain("HandleAdLoaded", printed);
        Assert.False(Get<BannerAd>("AdObj").HasAd || Get<BannerAd>("AdObj").requesting);
    }
}
