/*
 * Plays each job as a script of commands given to Run: clicks that call SceneManager or Car
 * methods with their arguments, waits in seconds, key presses and releases, and trigger entries
 * and hits between named objects. After each step the tests read on-screen texts through Screen
 * and Number, the shown panels through Panels, and fields of main. A null from Screen means the
 * text is not shown. Checks after Restart test what was saved. Times in the comments below count
 * from the last click named.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job in shared/jobs.md, played from the example's scene.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void StartShowsTheGarageWithCoinsMusicAndAVideo()
    {
        // The garage starts on panels 0 and 12 with 100,000 coins, and later tests count from
        // these numbers.
        Assert.Equal("panels: 0 12", Panels());
        Assert.Equal("100,000", Screen("textTotalCoins"));
        Assert.Equal("CUSTOMIZE", Screen("labelCustomize"));
        Assert.True(main.audios[0].isPlaying);
        Assert.Same(main.audioBackground0, main.audios[0].clip);
        Assert.True(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded());
        // The start already writes the save file under the persistent data path, before anything
        // is bought.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gd.dnr")));
    }

    [Fact]
    public void BuyingACarPaysForItAndTooFewCoinsSaySo()
    {
        Run("click SceneManager changeCar true");
        Assert.Equal("panels: 1 12", Panels());
        Assert.Equal("60,000", Screen("textCarPrice"));
        Run("click SceneManager buyCar");
        Assert.Equal("panels: 1 10 12", Panels());
        Assert.Equal("60,000", Screen("textConfirmPrice"));
        // Coins count down rather than jump: 0.2 s after confirming, the shown total is still
        // between the old 100,000 and the new 40,000 (100,000 − 60,000), and one second later it
        // has arrived.
        Run("click SceneManager getProduct", "click SceneManager ShowTempPanel 10", "wait 0.2");
        Assert.Equal("panels: 0 12", Panels());
        Assert.InRange(Number("textTotalCoins"), 40001, 99999);
        Run("wait 1");
        Assert.Equal("40,000", Screen("textTotalCoins"));
        Run("click SceneManager changeCar true", "click SceneManager buyCar");
        // With 40,000 left, buying the next car shows panel 11 in place of the confirm panel 10.
        Assert.Equal("panels: 1 11 12", Panels());
    }

    [Fact]
    public void ColoursPaintTheCarTextureForEachCarAndAreSaved()
    {
        Run("click SceneManager ShowPanel 4", "click SceneManager CustomPart 0", "click SceneManager CustomizeNewColor 2");
        Color chosen = main.panelCustomizeButtons.transform.GetChild(2).GetComponent<Image>().color;
        // Part 0 paints pixel (0, 24) in the colour of the swatch button that was clicked; part 1
        // paints pixel (16, 16).
        Assert.Equal(chosen, main.carTexture.GetPixel(0, 24));
        Run("click SceneManager CustomPart 1", "click SceneManager CustomizeNewColor 0");
        Assert.Equal(new Color(0.78f, 0.78f, 0.78f), main.carTexture.GetPixel(16, 16));
        // The next car shows the grey 0.78 at part 0's pixel, so the colour chosen above belongs
        // to the first car only; switching back and restarting brings it back from the save.
        Run("click SceneManager changeCar true");
        Assert.Equal(new Color(0.78f, 0.78f, 0.78f), main.carTexture.GetPixel(0, 24));
        Run("click SceneManager changeCar false");
        Restart();
        Assert.Equal(chosen, main.carTexture.GetPixel(0, 24));
    }

    [Fact]
    public void LevelsShowTheirDataAndALockedOneCanBeBought()
    {
        Run("click SceneManager ShowPanel 2");
        // The first level shows 1200 length, 3 laps and no best score yet, and its time-trial
        // marker stays hidden.
        Assert.Equal("length: 1200", Screen("textLevelLength1"));
        Assert.Equal("total laps: 3", Screen("textLevelLaps1"));
        Assert.Equal("best score: 0", Screen("textLevelBestScore"));
        Assert.False(main.objTimeTrial0.activeSelf);
        Run("click SceneManager changeLevel true");
        Assert.Equal("panels: 3 12", Panels());
        // The next level is locked: panel 3 with a 30,000 price. Buying it goes back to panel 2
        // and sets levelUnlocked[1].
        Assert.Equal("30,000", Screen("textLevelPrice"));
        Run("click SceneManager buyLevel", "click SceneManager getProduct", "click SceneManager ShowTempPanel 10");
        Assert.Equal("panels: 2 12", Panels());
        Assert.True(main.levelUnlocked[1]);
        Run("click SceneManager changeLevel false", "click SceneManager changeLevel false");
        // Two steps back reach a locked time-trial level, which shows no length or lap text.
        Assert.Equal("panels: 3 12", Panels());
        Assert.Null(Screen("textLevelLength2"));
        Assert.Null(Screen("textLevelLaps2"));
        Assert.True(main.objTimeTrial1.activeInHierarchy);
    }

    [Fact]
    public void SettingsFlipTheirLabelsMusicAndMirrorAndAreSaved()
    {
        Run("click SceneManager ShowTempPanel 9");
        // The defaults are music and sound ON and graphics LOW, and each click flips one setting.
        Assert.Equal("ON", Screen("textMusic"));
        Assert.Equal("ON", Screen("textSound"));
        Assert.Equal("LOW", Screen("textGraphics"));
        Run("click SceneManager changeMusicOn", "click SceneManager changeSoundOn", "click SceneManager changeGraphicsOn");
        Assert.Equal("OFF", Screen("textMusic"));
        Assert.Equal("OFF", Screen("textSound"));
        Assert.Equal("HIGH", Screen("textGraphics"));
        // Music off stops the background source at once, and HIGH graphics shows the garage
        // mirror.
        Assert.False(main.audios[0].isPlaying);
        Assert.True(main.mirrorInMenu.activeSelf);
        Restart();
        // After the restart the music stays silent and the labels still read OFF, so both settings
        // are saved.
        Assert.False(main.audios[0].isPlaying);
        Run("click SceneManager ShowTempPanel 9");
        Assert.Equal("OFF", Screen("textMusic"));
        Assert.Equal("OFF", Screen("textSound"));
    }

    [Fact]
    public void LanguageSwitchesEveryLabelAndIsSaved()
    {
        Run("click SceneManager ShowTempPanel 9", "click SceneManager changeLanguage");
        // Russian replaces every label, the setting labels included, and survives the restart; one
        // more click goes back to English.
        Assert.Equal("ДАЛЕЕ", Screen("labelNext"));
        Assert.Equal("РУССКИЙ", Screen("labelLanguageName"));
        Assert.Equal("ВКЛ", Screen("textMusic"));
        Restart();
        Run("click SceneManager ShowPanel 2");
        Assert.Equal("ИГРА", Screen("labelPlay"));
        Assert.Equal("длинна: 1200", Screen("textLevelLength1"));
        Run("click SceneManager changeLanguage");
        Assert.Equal("PLAY", Screen("labelPlay"));
    }

    [Fact]
    public void ALapRaceCountsDownDrivesCountsLapsAndFinishes()
    {
        CarUIController hud = main.GetComponent<CarUIController>();
        Run("click SceneManager gameStart", "wait 0.5");
        Assert.Equal("panels: 5", Panels());
        // At 0.5 s the countdown reads READY!. At 1.5 s it reads SET!, and the speed is 0 even
        // though UP is held, with the gas pedal image at alpha 0.3.
        Assert.Equal("READY!", Screen("textInGameCountdown"));
        Run("press UP", "wait 1");
        Assert.Equal("SET!", Screen("textInGameCountdown"));
        Assert.Equal("0", Screen("textSpeed"));
        Assert.Equal(0.3f, hud.imagePedalGas.color.a);
        Run("wait 3.5", "press LEFT", "wait 0.2");
        Assert.True(Number("textSpeed") > 30);
        Assert.NotEqual("1", Screen("textGear"));
        // At 5.2 s the timer reads 00:02.x, so the race clock started about 3 s after gameStart.
        Assert.StartsWith("00:02.", Screen("textTimer"));
        Assert.NotEqual(0f, hud.imageSteeringWheel.rectTransform.localRotation.eulerAngles.z);
        // After one Lap the counter reads 2/3, after two it reads Final lap!, and after three the
        // camera turns to look and the car's input is released.
        Lap();
        Assert.Equal("2/3", Screen("textInGameLap"));
        Lap();
        Run("wait 0.1");
        Assert.Equal("Final lap!", Screen("textInGameCountdown"));
        Lap();
        Assert.Equal("look", Camera.main.GetComponent<CameraController>().status);
        Assert.False(main.carInMenu.GetComponent<CarController>().inputUp);
        Run("wait 2.9");
        Assert.Equal("panels: 5", Panels());
        // The finish panel is not yet up 2.9 s after the last lap, but by 6.1 s it is up, with
        // panel 12.
        Run("wait 0.2", "wait 3");
        Assert.Equal("panels: 7 12", Panels());
        int total = Number("textTotalScoreFinish");
        // The total is the time score plus the drift score to within 1, and coins are total / 10
        // in whole numbers: a total of 1,234 would pay 123 and leave 100,123 coins.
        Assert.InRange(total - Number("textTimeScoreFinish") - Number("textDriftScoreFinish"), 0, 1);
        Assert.Equal("new best score!", Screen("textNewBestScoreFinish"));
        Assert.Equal(total, main.levelBestScore[0]);
        Assert.Equal(total / 10, Number("textCoinsFinish"));
        Assert.Equal(100000 + total / 10, Number("textTotalCoins"));
        Assert.True(main.btnAdOnFinish.activeSelf);
    }

    [Fact]
    public void DriftingScoresEdgeCoinsRiseAndTheFenceLosesTheDrift()
    {
        StartRace();
        Run("press UP", "wait 2");
        // Driving straight scores no drift, so the plus text stays empty.
        Assert.Equal("", Screen("textPlusDriftScore"));
        Run("enter BodyInMenu edge", "press LEFT", "wait 1");
        Assert.True(main.isDrift);
        Assert.True(Number("textPlusDriftScore") > 0);
        // Entering the edge trigger while steering left starts a drift that scores both drift and
        // edge points.
        Assert.StartsWith("+", Screen("textPlusEdgeScore"));
        ParticleSystem smoke = main.Wheel_BL.transform.GetChild(0).GetComponent<ParticleSystem>();
        // The smoke under Wheel_BL emits at the car's speed.
        Assert.Equal(main.carInMenu.GetComponent<CarController>().speed, smoke.emissionRate);
        Run("hit BodyInMenu fence", "wait 0.1");
        // Hitting the fence drops the running drift score to 0 and tints the clear text, but the
        // edge score is kept.
        Assert.Equal("drift: 0", Screen("textDriftScoreInGame"));
        Assert.Equal(0.7254902f, main.textPointsDriftClear.color.r);
        Assert.DoesNotContain("+", Screen("textPointsDriftClear"));
        Assert.NotEqual("edge: 0", Screen("textEdgeScoreInGame"));
        // The drift stays off for a while after the hit even with LEFT held: it is off at 1.6 s
        // and on again by 2.6 s.
        Run("wait 1.5");
        Assert.False(main.isDrift);
        Run("wait 1");
        Assert.True(main.isDrift);
        Run("release LEFT", "wait 3");
        // Releasing LEFT ends the drift, and the score earned since the fence is shown.
        Assert.False(main.isDrift);
        Assert.NotEqual("drift: 0", Screen("textDriftScoreInGame"));
    }

    [Fact]
    public void ATimeTrialCountsDownTakesBonusTimeAndEndsOnTimeOut()
    {
        Run("click SceneManager changeLevel false");
        StartRace();
        // A time trial has no lap text, and its timer starts just under 30 s.
        Assert.Null(Screen("textInGameLap"));
        Assert.StartsWith("00:29.", Screen("textTimer"));
        Run("wait 2");
        Vector3 first = main.bonusTimeTrial.transform.position;
        // The bonus adds 10 s, moves to a new place and shows +10''.
        Run("enter bonus BodyInMenu", "wait 0.1");
        Assert.Equal(10, main.bonusTime);
        Assert.NotEqual(first, main.bonusTimeTrial.transform.position);
        Assert.Equal("+10''", Screen("textPlusTimeTrial"));
        Run("wait 33");
        // With about 30 + 10 s to drive, about 4.9 s remain at 35.1 s, shown as 5 in the
        // last-seconds countdown. Five seconds later the timer stops at 00:00.00, and 3 s after
        // that the finish shows a time score of 1,000.
        Assert.Equal("5", Screen("textInGameCountdownTime"));
        Run("wait 5");
        Assert.Equal("00:00.00", Screen("textTimer"));
        Run("wait 3");
        Assert.Equal("panels: 7 12", Panels());
        Assert.Equal("1,000", Screen("textTimeScoreFinish"));
        Run("click SceneManager gameStop");
        StartRace();
        Run("press UP", "wait 2", "press LEFT", "wait 0.1", "release LEFT", "wait 40");
        // A run without the bonus still pays 1 to 24 coins, which is the total / 10.
        Assert.InRange(Number("textCoinsFinish"), 1, 24);
        Assert.Equal(Number("textTotalScoreFinish") / 10, Number("textCoinsFinish"));
    }

    [Fact]
    public void PauseFreezesTheRaceAndStopGoesBackToTheGarage()
    {
        StartRace();
        Run("press UP", "wait 1", "click SceneManager gamePause");
        Rigidbody body = main.carInMenu.GetComponent<Rigidbody>();
        Vector3 position = main.carInMenu.transform.position;
        // The position and timerGCurTime[1] are read at the pause and must not change during the
        // paused second.
        float clock = main.timerGCurTime[1];
        Assert.Equal("panels: 6 12", Panels());
        // Pausing hides the car body and stops the music.
        Assert.False(main.BodyInMenu.GetComponent<Renderer>().enabled);
        Assert.False(main.audios[0].isPlaying);
        Run("wait 1");
        Assert.Equal(position, main.carInMenu.transform.position);
        Assert.Equal(clock, main.timerGCurTime[1]);
        Run("click SceneManager gameContinue", "wait 0.1");
        Assert.Equal("panels: 5", Panels());
        // Continuing keeps the car's speed from before the pause, above 5, and starts the music
        // again.
        Assert.True(body.velocity.magnitude > 5);
        Assert.True(main.audios[0].isPlaying);
        Run("click SceneManager gameStop");
        // Stopping returns to the garage panels with the garage background clip playing.
        Assert.Equal("panels: 0 12", Panels());
        Assert.Same(main.audioBackground0, main.audios[0].clip);
        Assert.True(main.audios[0].isPlaying);
        StartRace();
        // A car dropped to height −2 ends the race within 0.1 s and goes back to the garage.
        main.carInMenu.transform.position = new Vector3(0, -2, 0);
        Run("wait 0.1");
        Assert.Equal("panels: 0 12", Panels());
    }

    [Fact]
    public void TheRewardedVideoGivesTenThousandCoins()
    {
        Run("click SceneManager ShowTempPanel 8", "wait 0.1");
        // The first store button reads FREE for the rewarded video. The music keeps playing
        // through the ad, and 10,000 coins are counted in within a second.
        Assert.Equal("FREE", Screen("textStoreButton0"));
        Run("click SceneManager UserOptToWatchAd");
        Assert.True(main.audios[0].isPlaying);
        Run("wait 1");
        Assert.Equal("110,000", Screen("textTotalCoins"));
    }

    [Fact]
    public void RateUsOpensTheStorePage()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // The console is captured because opening the store page is expected to print one line;
        // the finally restores the console even when Run throws, so later tests still print.
        Console.SetOut(output);
        try
        {
            Run("click SceneManager openURL");
        }
        finally
        {
            Console.SetOut(console);
        }
        // The expected line is the store details link built with buttonRateUsURL as the app id.
        Assert.Equal("OpenURL market://details?id=" + main.buttonRateUsURL, output.ToString().Trim());
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        // Buys the second car as in the buying test and waits for the count to finish, so the save
        // should hold 40,000 coins with car 1 unlocked and car 2 still locked.
        Run("click SceneManager changeCar true", "click SceneManager buyCar", "click SceneManager getProduct", "click SceneManager ShowTempPanel 10", "wait 1");
        Restart();
        Assert.Equal("panels: 0 12", Panels());
        Assert.Equal("40,000", Screen("textTotalCoins"));
        Assert.True(main.carUnlocked[1]);
        Assert.False(main.carUnlocked[2]);
    }

    [Fact]
    public void AKilledEngineStopsAndStartsAgain()
    {
        StartRace();
        Run("click Car KillOrStartEngine", "wait 3");
        // With the engine killed the gear shows N and UP gives no speed; starting it again lets
        // the car move within 1.5 s.
        Assert.Equal("N", Screen("textGear"));
        Run("press UP", "wait 1");
        Assert.Equal("0", Screen("textSpeed"));
        Run("click Car KillOrStartEngine", "wait 1.5");
        Assert.NotEqual("N", Screen("textGear"));
        Assert.True(Number("textSpeed") > 0);
    }

    [Fact]
    public void TheCameraStandsFollowsFreezesAndLooks()
    {
        Transform camera = Camera.main.transform;
        CameraController controller = camera.GetComponent<CameraController>();
        Run("wait 0.5");
        // In the garage the camera stands at (0, 2.7, −6).
        Assert.Equal(new Vector3(0, 2.7f, -6f), camera.position);
        StartRace();
        Run("press UP", "wait 1");
        Assert.Equal("follow", controller.status);
        // While following, the camera sits exactly on the CamHelper object's position and stays
        // frozen through a pause.
        Assert.Equal(GameObject.Find("CamHelper").transform.position, camera.position);
        Run("click SceneManager gamePause");
        Vector3 frozen = camera.position;
        Run("wait 0.5");
        Assert.Equal(frozen, camera.position);
        Run("click SceneManager gameContinue");
        Lap();
        Lap();
        Lap();
        Run("wait 1");
        Transform car = main.carInMenu.transform;
        // After the third lap the camera points at the car, within 10 degrees.
        Assert.InRange(Vector3.Angle(camera.forward, car.position - camera.position), 0, 10);
    }

    [Fact]
    public void TheFpsCounterShowsTheFrameRate()
    {
        Run("wait 1");
        Assert.InRange(float.Parse(Screen("FPStemp")), 40, 60);
    }

    [Fact]
    public void FogIsOnInARaceWithTheLevelsRampAndOffInTheMenus()
    {
        Fog fog = Camera.main.GetComponent<Fog>();
        // Fog is off in the menus. A race turns it on with materialFog, uses the first level's
        // image as _ColorRamp and makes the camera render depth; stopping the race turns the fog
        // off again.
        Assert.False(fog.enabled);
        Run("click SceneManager gameStart", "wait 0.1");
        Assert.True(fog.enabled);
        Assert.Same(main.materialFog, fog.material);
        Assert.Same(main.imageLevel0, main.materialFog.GetTexture("_ColorRamp"));
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
        Run("click SceneManager gameStop");
        Assert.False(fog.enabled);
    }

    [Fact]
    public void ShopTextsAreWrittenAndCoinsAreCapped()
    {
        // The shop texts are set by calling buttonsTextIAP directly before the store panel opens,
        // and the panel shows them in that order.
        main.buttonsTextIAP("a", "b", "c");
        Run("click SceneManager ShowTempPanel 8");
        Assert.Equal("a", Screen("textButtonIAP0"));
        Assert.Equal("b", Screen("textButtonIAP1"));
        Assert.Equal("c", Screen("textButtonIAP2"));
        Run("click SceneManager getMoney 10", "wait 1");
        Assert.Equal("100,010", Screen("textTotalCoins"));
        // Coins are capped: 100,010 + 99,999,999 = 100,100,009 would pass the cap, so the total
        // shows 99,999,999.
        Run("click SceneManager getMoney 99999999", "wait 1.1");
        Assert.Equal("99,999,999", Screen("textTotalCoins"));
    }
}
