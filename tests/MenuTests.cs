/*
 * Drives the splash and main-menu scripts through scenes built by Scenes, moving time forward with
 * StandIn.Frame and reading printed output through Log.Of. Engine state carries over between
 * tests, so each test sets the global values it reads, such as Time.timeScale or the static
 * TrickJoystik.oppositeSpin.
 */
using System.IO;
using NatCorderU.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashResetsTimeScaleAndLoadsMainMenuAfterDuration()
    {
        // A zero time scale lets the test show the splash setting it: after one 0.1 s frame it
        // reads 1.
        Time.timeScale = 0;
        Scenes.BuildSplash();
        StandIn.Frame(0.1f);
        Assert.Equal(1, Time.timeScale);
        // Frames now total 3.0 s and the splash is still active; one more 0.2 s frame brings the
        // total to 3.2 s and switches scenes, so the change falls between those two totals.
        StandIn.Frame(2.9f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        StandIn.Frame(0.2f);
        Assert.Equal("NewMainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SpinnerTurnsThirtyDegreesBackEachTick()
    {
        Time.timeScale = 1;
        Transform spinner = Scenes.BuildSplash().Spinner.transform;
        StandIn.Frame(0.2f);
        Assert.Equal(-30, spinner.localEulerAngles.z);
        // Each 0.2 s frame turns the spinner by -30 degrees, so twelve frames give -360; the angle
        // is checked as -360, not wrapped to 0.
        for (int i = 0; i < 11; i++) StandIn.Frame(0.2f);
        Assert.Equal(-360, spinner.localEulerAngles.z);
    }

    [Fact]
    public void RecButtonStartsAndStopsScreenRecording()
    {
        Scenes scene = Scenes.BuildMainMenu();
        StandIn.Frame(0.1f);
        TestRec recorder = scene.Recorder;
        Assert.Contains("Recording 1280x720", Log.Of(() => recorder.Rec.onClick.Invoke()));
        recorder.RecMultiThreading.isOn = true;
        StandIn.Frame(0.1f);
        // While recording, the button is red and the multithreading toggle is locked; after the
        // second click and a frame, both go back.
        Assert.Equal(Color.red, recorder.Rec.GetComponent<Image>().color);
        Assert.False(recorder.RecMultiThreading.interactable);
        Assert.True(TestRec.MultiThreading);

        string log = Log.Of(() => recorder.Rec.onClick.Invoke());
        // The first log line holds the saved path after the prefix; Trim removes any trailing
        // carriage return before the file is checked on disk.
        string path = log.Split('\n')[0].Replace("Saved recording to: ", "").Trim();
        Assert.EndsWith(".mp4", path);
        Assert.True(File.Exists(path));
        Assert.Contains("PlayFullScreenMovie: " + path, log);
        StandIn.Frame(0.1f);
        Assert.Equal(Color.white, recorder.Rec.GetComponent<Image>().color);
        Assert.True(recorder.RecMultiThreading.interactable);
    }

    [Fact]
    public void SpinLabelFollowsOppositeSpin()
    {
        Scenes scene = Scenes.BuildMainMenu();
        TrickJoystik.oppositeSpin = true;
        StandIn.Frame(0.1f);
        Assert.Equal("Opposite spin", scene.Spin.SpinText.text);
        TrickJoystik.oppositeSpin = false;
        StandIn.Frame(0.1f);
        Assert.Equal("Normal spin", scene.Spin.SpinText.text);
    }

    [Fact]
    public void PhysicsGuardStopsUpwardSpeedAndLiftsLowBody()
    {
        Scenes scene = Scenes.BuildMainMenu();
        Rigidbody body = scene.Body.GetComponent<Rigidbody>();
        body.velocity = new Vector3(1, 3, 1);
        body.transform.position = new Vector3(2, 0.2f, 0);
        StandIn.Frame(0.1f);
        // With the collider enabled, one frame clears the whole velocity, x and z included, and
        // lifts the body from y 0.2 to 0.8 while x stays 2.
        Assert.Equal(new Vector3(), body.velocity);
        Assert.Equal(new Vector3(2, 0.8f, 0), body.transform.position);

        // With the collider disabled, the guard does nothing: the same velocity and height survive
        // a frame.
        body.GetComponent<Collider>().enabled = false;
        body.velocity = new Vector3(1, 3, 1);
        body.transform.position = new Vector3(2, 0.2f, 0);
        StandIn.Frame(0.1f);
        Assert.Equal(new Vector3(1, 3, 1), body.velocity);
        Assert.Equal(0.2f, body.transform.position.y);

        // Setting lockStartPos snaps the local position back to StartPos on the next frame.
        scene.Body.lockStartPos = true;
        StandIn.Frame(0.1f);
        Assert.Equal(scene.Body.StartPos, body.transform.localPosition);
    }

    [Fact]
    public void TitleIsUpperCaseAfterStart()
    {
        Scenes scene = Scenes.BuildMainMenu();
        StandIn.Frame(0.1f);
        Assert.Equal("OUTFIT AND SHOP", scene.Label.text);
    }

    [Fact]
    public void QualitySettingsSetLevelAndTextureLimit()
    {
        TestQuality quality = Scenes.BuildMainMenu().Quality;
        // Argument 2 gives quality level 4 and texture limit 2, while QualitySettingAll(1) gives
        // level 1.
        quality.QualitySetting(2);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        quality.QualitySettingAll(1);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }
}
