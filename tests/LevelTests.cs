/*
 * Checks the level's scripts end to end. Each test starts from a fresh Level.Load, drives the
 * level with Level.Run commands or direct SendMessage calls, and asserts on scene objects,
 * preferences and Time. Load resets shared static state, so the assembly attribute turns off
 * parallel test runs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    FreeModeGameManager m;
    CameraViewScript v;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded level.
    /// </summary>
    public LevelTests()
    {
        Level.Load();
        m = FreeModeGameManager.instance;
        v = CameraViewScript.instance;
    }

    [Fact]
    public void CheckpointsLightUpInTurnThenTheFinish()
    {
        for (int n = 0; n < 3; n++)
        {
            Assert.True(m.checkpoints[n].activeSelf);
            Level.Run("enter Loader CheckPoint");
            Assert.False(m.checkpoints[n].activeSelf);
        }
        Assert.True(m.finishoint.activeSelf);
        // myposition sits at x 5, so this equality shows that the loader was moved away from the
        // origin.
        Assert.Equal(v.myposition.transform.position, m.Loader.transform.position);
    }

    [Fact]
    public void ArrowFacesTheActiveCheckpointThenTheFinish()
    {
        foreach (var heading in new[] { 0, 45, 90, 180 })
        {
            // One 0.02-second wait runs exactly one frame, letting the arrow's Update turn toward
            // the current target, as traced in Level.Load.
            Level.Run("wait 0.02");
            Assert.Equal(heading, GameObject.Find("Arrow").transform.eulerAngles.y, 3);
            Level.Run("enter Loader CheckPoint");
        }
    }

    [Fact]
    public void StarScoresOnceAndShowsTriForASecond()
    {
        var star = GameObject.FindWithTag("star");
        Level.Run("enter Loader star");
        Assert.Equal(20, m.pointget);
        Assert.True(v.sound.isPlaying);
        Assert.False(star.GetComponent<Rigidbody>().isKinematic);
        Assert.True(v.tri.activeSelf);
        // One second is 50 frames at 0.02 seconds each.
        Level.Run("wait 1");
        Assert.False(v.tri.activeSelf);
        // Sending directly bypasses Run's lookup, which finds only active objects. Earning stays
        // at 20, which shows that a second touch scores nothing.
        m.Loader.SendMessage("OnTriggerEnter", star.GetComponent<Collider>());
        Assert.Equal(20, m.pointget);
    }

    [Fact]
    public void SeaTrafficAndHillEndInACrash()
    {
        foreach (var command in new[] { "enter Loader Sea", "enter Loader Traffic", "hit Loader Hill" })
        {
            Level.Load();
            // Seeding both preferences with 5 means a sum of 0 proves that both were reset.
            PlayerPrefs.SetInt("Earning", 5);
            PlayerPrefs.SetInt("Time", 5);
            Level.Run(command);
            Assert.Equal(0, PlayerPrefs.GetInt("Earning") + PlayerPrefs.GetInt("Time"));
            Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
            Assert.True(CameraViewScript.instance.FinalScript.activeSelf);
            Assert.True(FreeModeGameManager.instance.GameOverPanel.activeSelf);
            Assert.True(FinalGameOver.instance.crash.activeSelf);
        }
    }

    [Fact]
    public void CraneCutsceneLoadsTheLuggageAndGivesBackTheWheel()
    {
        var car = m.Loader.GetComponent<RCC_CarControllerV3>();
        var body = m.Loader.GetComponent<Rigidbody>();
        Level.Run("enter Loader MidPoint");
        Assert.False(car.enabled);
        Assert.True(body.isKinematic);
        // Twenty-five seconds is 1250 frames.
        Level.Run("wait 25");
        Assert.True(car.enabled);
        Assert.False(body.isKinematic);
        Assert.True(v.vehicleLuggage.activeSelf);
        Assert.True(m.OutSideCamera.activeSelf);
    }

    [Fact]
    public void ParkingNeedsOneUnbrokenStayThenCompletesTheLevel()
    {
        // The star supplies the 20 points that LevelComplete later saves as Earning, and the
        // finish is switched on directly so the checkpoints can be skipped.
        Level.Run("enter Loader star");
        m.finishoint.SetActive(true);
        // A 450-frame stay broken by an exit must leave fill at 0, while an unbroken 550-frame
        // stay completes the parking.
        Level.Run("stay Loader EndPoint 9");
        Level.Run("exit Loader EndPoint");
        Assert.Equal(0, m.parkingimage.fillAmount);
        Level.Run("stay Loader EndPoint 11");
        Assert.False(m.finishoint.activeSelf);
        Level.Run("wait 1");
        Assert.True(m.LevelCompletePanel.activeSelf);
        Assert.Equal(20, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TyreTurnsEachFrameUntilAStopper()
    {
        var tyre = GameObject.Find("Tyre").transform;
        Level.Run("wait 0.1");
        // A wait of 0.1 seconds is 5 frames, so 25 degrees means 5 degrees per frame, which
        // matches the Tyre's speed. After the stopper, the angle stays at 25.
        Assert.Equal(25, tyre.eulerAngles.x);
        Level.Run("enter Tyre stoptyre");
        Level.Run("wait 0.1");
        Assert.Equal(25, tyre.eulerAngles.x);
    }

    [Fact]
    public void CounterCountsAGateOnceAndHidesIt()
    {
        var gate = GameObject.FindWithTag("checkpoint");
        Level.Run("enter Loader checkpoint");
        Assert.False(gate.activeSelf);
        Assert.Equal(1, m.Loader.GetComponent<CheckPointCounter>().counter);
    }
}
