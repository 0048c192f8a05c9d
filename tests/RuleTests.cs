/*
 * Drives a race through text commands and checks the rules behind laps, drift scoring, touch
 * steering, engine sound, gears and the time-trial bonus by reading screen labels and component
 * fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, where a fault would hide.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void LapsDoNotCountBackwards()
    {
        StartRace();
        for (int i = 0; i < 2; i++)
            Run("enter checkPoint2 BodyInMenu", "enter checkPoint1 BodyInMenu", "enter checkPoint0 BodyInMenu");
        Run("enter checkPoint0 BodyInMenu");
        Assert.Equal("1/3", Screen("textInGameLap"));
        Lap();
        Assert.Equal("2/3", Screen("textInGameLap"));
    }

    [Fact]
    public void TheDriftMultiplierRisesAtAThousandAndStopsAtTen()
    {
        StartRace();
        Run("press UP", "press LEFT", "wait 11");
        Assert.Equal("x 2", Screen("textPlusDriftMultiplier"));
        Run("wait 95");
        Assert.Equal("x 10", Screen("textPlusDriftMultiplier"));
        int running = Number("textPlusDriftScore");
        Run("release LEFT", "wait 3");
        int banked = int.Parse(Screen("textDriftScoreInGame").Substring("drift: ".Length).Replace(",", ""));
        // The banked score must be the running score times the multiplier of ten, allowing up to
        // 500 running points more; a running 4,000 accepts 40,000 to 45,000.
        Assert.InRange(banked, running * 10, (running + 500) * 10);
    }

    [Fact]
    public void AFingerSlidingFromLeftToRightSteersRightWhileTheGasStaysHeld()
    {
        CarController car = main.carInMenu.GetComponent<CarController>();
        StartRace();
        Run("press UP", "press LEFT", "wait 0.1");
        Assert.True(car.inputLeft);
        Run("slide LEFT RIGHT", "wait 0.1");
        Assert.True(car.inputRight && car.inputUp);
        Assert.False(car.inputLeft);
        Run("release LEFT", "press RIGHT", "wait 0.1");
        // A drag reported for a second pointer, id 1, at the default position must clear both
        // steering flags while the gas stays held.
        GameObject.Find("RIGHT").transform.parent.GetComponent<MultiTouchUI>().OnDrag(new PointerEventData { pointerId = 1 });
        Run("wait 0.1");
        Assert.False(car.inputRight || car.inputLeft);
        Assert.True(car.inputUp);
    }

    [Fact]
    public void TheEngineIsHeardOnlyInARaceWithSoundOn()
    {
        AudioSource engine = main.carInMenu.GetComponent<AudioSource>();
        Assert.True(engine.mute);
        // The first toggle turns sound off, so the race stays muted; the second toggle below turns
        // it back on.
        Run("click SceneManager changeSoundOn", "click SceneManager gameStart");
        Assert.True(engine.mute);
        Run("click SceneManager gameStop", "click SceneManager changeSoundOn", "click SceneManager gameStart");
        Assert.False(engine.mute);
        Run("click SceneManager gamePause");
        Assert.True(engine.mute);
    }

    [Fact]
    public void BrakingAtAStopSelectsReverseAndTheGasPedalBrakesBackToFirstGear()
    {
        StartRace();
        Run("press DOWN", "wait 1");
        Assert.Equal("R", Screen("textGear"));
        Transform car = main.carInMenu.transform;
        // In the car's own axes, a z below -1 means it is rolling backwards.
        Assert.True(car.InverseTransformDirection(car.GetComponent<Rigidbody>().velocity).z < -1);
        Run("release DOWN", "press UP", "wait 1");
        // Gas pressed in reverse must set direction back to 1; the later check confirms forward
        // motion.
        Assert.Equal(1, main.carInMenu.GetComponent<CarController>().direction);
        Run("wait 1");
        Assert.True(car.InverseTransformDirection(car.GetComponent<Rigidbody>().velocity).z > 1);
    }

    [Fact]
    public void TheBonusStopsAfterTenPickups()
    {
        Run("click SceneManager changeLevel false");
        StartRace();
        for (int i = 0; i < 10; i++)
        {
            Assert.True(main.bonusTimeTrial.activeSelf);
            // Each round waits 2.1 before the pickup; the bonus must show before every one of the
            // ten pickups and be gone after the tenth.
            Run("wait 2.1", "enter bonus BodyInMenu");
        }
        Assert.False(main.bonusTimeTrial.activeSelf);
        Assert.Equal(100, main.bonusTime);
    }
}
