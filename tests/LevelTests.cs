/*
 * Drives levels through host commands and checks a run from start to end: what entering a level
 * resets, the launch meter and the shop, poses, the countdown and end panel, navigation with ads,
 * pause, the generator controls and the camera. Each test starts at the main menu with fresh
 * statics and its own PlayerPrefs file. A scene load takes effect at the end of a frame, so each
 * click that changes scene is followed by frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void LevelStartMarksTheLevelAndResetsTheRun()
    {
        Do("frames 1");
        // The run state is dirtied after the menu's frame, so only entering the level can explain
        // it being cleared below.
        ScoreStatic.score.isEnded = ScoreStatic.score.wasKicked = true;
        ScoreStatic.score.ushib = ScoreStatic.score.perelom = 5;
        Do("click Play", "frames 1", "click Level3", "frames 2");
        // enteredLvls counts from zero: the Level3 button marks index 2.
        Assert.Equal(1, Save.enteredLvls[2]);
        Assert.False(ScoreStatic.score.isEnded || ScoreStatic.score.wasKicked);
        Assert.Equal(0, ScoreStatic.score.ushib + ScoreStatic.score.perelom);
        Assert.True(Get<AudioSource>("gameSnd(Clone)").isPlaying);
        // No EndPanel clone exists yet, while the Interface's endPanel already sits under Canvas.
        Assert.Null(Find("EndPanel(Clone)"));
        Assert.True(Ui.endPanel.transform.parent == Find("Canvas").transform);
    }

    [Fact]
    public void MeterSweepsAndTurnsAndTheScoreEases()
    {
        ToLevel(1);
        var scroll = Ui.scroll;
        // At 1/60 s a frame, 29 frames is just under half a second; by then the meter has grown to
        // 0.4 and is still green.
        Do("frames 29");
        Assert.Equal(0.4f, scroll.size, 3);
        Assert.True(Ui.scrollImage.color.r < 0.1f && Ui.scrollImage.color.g == 1);
        // At 79 frames in all the meter is near full, reddening and running backward; at 154 it is
        // near zero and running forward again.
        Do("frames 50");
        Assert.False(Ui.scrollforward);
        Assert.InRange(scroll.size, 0.9f, 1f);
        Assert.True(Ui.scrollImage.color.r > Ui.scrollImage.color.g);
        Do("frames 75");
        Assert.True(Ui.scrollforward);
        Assert.InRange(scroll.size, 0f, 0.1f);

        // The shown score eases toward scoreInt: one frame after it is set to 100 the text reads
        // 8, and 120 frames later it is between 90 and 100.
        ScoreStatic.score.scoreInt = 100;
        Do("frames 1");
        Assert.Equal("8", Get<Text>("score").text);
        Do("frames 120");
        Assert.InRange(int.Parse(Get<Text>("score").text), 90, 100);
    }

    [Fact]
    public void LaunchLocksTheUiPushesTheRiderAndReleasesTheCar()
    {
        Save.coins = 15;
        ToLevel(1);
        Do("click Shop", "frames 1", "click Button6", "frames 2");
        float size = Ui.scroll.size;
        // Launching locks every button, removes the meter and frees the car. Each wheel motor gets
        // 500 + 300 × size, so 620 at size 0.4, and the head gets a force of size × 300 on both
        // axes with a torque of size × 100.
        Do("press Scrollbar");
        Assert.All(Ui.bttns, b => Assert.False(b.interactable));
        Assert.Null(Find("Scrollbar"));
        var car = Find("car1(Clone)");
        Assert.False(car.GetComponent<Rigidbody2D>().isKinematic);
        Assert.All(car.GetComponentsInChildren<WheelJoint2D>(), w => Assert.Equal(500 + 300 * size, w.motor.motorSpeed));
        var push = Get<ConstantForce2D>("headpart");
        Assert.Equal(new Vector2(size * 300, size * 300), push.force);
        Assert.Equal(size * 100, push.torque);
        Do("frames 2");
        Assert.All(Find("HandsForwardCar(Clone)").GetComponentsInChildren<Rigidbody2D>(), r => Assert.False(r.isKinematic));
        // The kick lands between 112 and 142 frames after the press, and then the head's force is
        // cleared.
        Do("frames 110");
        Assert.False(ScoreStatic.score.wasKicked);
        Do("frames 30");
        Assert.True(ScoreStatic.score.wasKicked);
        Assert.Equal(new Vector2(0, 0), push.force);

        // Each character is a shop button clicked after a restart, so "161" clicks Button1,
        // Button6, Button1. Both sequences must end on the skate with its rider, and launching
        // must free the skate.
        foreach (var buttons in new[] { "61", "161" })
        {
            Do("click pause", "frames 1", "click repeat", "frames 2");
            foreach (var button in buttons)
                Do("click Shop", "frames 1", "click Button" + button, "frames 2");
            Do("press Scrollbar");
            Assert.NotNull(Find("HandsForwardSkate(Clone)"));
            Assert.False(Get<Rigidbody2D>("skate(Clone)").isKinematic);
        }
    }

    [Fact]
    public void ShopLocksByPriceAndSwapsTheVehicle()
    {
        // With 7 coins Button3 is open and has no price label, while Button4 stays locked and
        // shows its price of 9.
        Save.coins = 7;
        ToLevel(1);
        Do("click Shop", "frames 1");
        Assert.Equal("7", Get<Text>("coins").text);
        Assert.True(Get<Button>("Button3").interactable);
        Assert.Equal("open", Get<Image>("Button3").sprite.name);
        Assert.False(Get<Button>("Button4").interactable);
        Assert.Equal("9", Get<Text>("price4").text);
        Assert.Null(Find("price3"));

        Do("click Button3", "frames 1");
        Assert.Null(Find("ShopPanel"));
        Assert.NotNull(Find("HandsForwardTelezh(Clone)"));
        Assert.NotNull(Find("telezh(Clone)"));
        // Choosing Button3 again brings back HandsForward and leaves no object tagged car; no
        // frame is needed between opening the shop and clicking.
        Do("click Shop", "click Button3", "frames 1");
        Assert.NotNull(Find("HandsForward(Clone)"));
        Assert.Null(GameObject.FindGameObjectWithTag("car"));

        // The reward adds one coin, 7 to 8, and removes its own button.
        Do("click Shop", "click reward");
        Assert.Equal(8, Save.coins);
        Assert.Equal("8", Get<Text>("coins").text);
        Assert.Null(Find("reward"));
        Do("click back");
        Assert.Null(Find("ShopPanel"));
    }

    [Fact]
    public void PoseCyclesAndPicksThePushedLimb()
    {
        // Pose cycles through SitOnAss (pose3, limb "bodypart (1)"), RakPos (pose1, "bodypart")
        // and HandsForward (pose2, "headpart"); Ui.g is the limb that the launch pushes.
        ToLevel(1);
        var sprite = Get<Image>("Pose");
        Do("click Pose", "frames 2");
        Assert.NotNull(Find("SitOnAss(Clone)"));
        Assert.True(Ui.isSit && !Ui.isRak);
        Assert.Equal("pose3", sprite.sprite.name);
        Assert.Equal("bodypart (1)", Ui.g.name);
        Do("click Pose", "frames 2");
        Assert.NotNull(Find("RakPos(Clone)"));
        Assert.True(Ui.isRak && !Ui.isSit);
        Assert.Equal("pose1", sprite.sprite.name);
        Assert.Equal("bodypart", Ui.g.name);
        Do("click Pose", "frames 2");
        Assert.NotNull(Find("HandsForward(Clone)"));
        Assert.Null(Find("RakPos(Clone)"));
        Assert.Equal("pose2", sprite.sprite.name);
        Assert.Equal("headpart", Ui.g.name);
        // Two clicks from HandsForward give RakPos, so bodypart gets forceX and forceY scaled by
        // size, e.g. (40, 20) at 0.4, and the head gets no force.
        Do("click Pose", "click Pose", "frames 2");
        Ui.forceX = 100;
        Ui.forceY = 50;
        float size = Ui.scroll.size;
        Do("press Scrollbar");
        Assert.Equal(new Vector2(size * 100, size * 50), Get<ConstantForce2D>("bodypart").force);
        Assert.Null(Get<ConstantForce2D>("headpart"));
    }

    [Fact]
    public void SamokatHasThreePoses()
    {
        Save.coins = 5;
        ToLevel(1);
        // Buying Button2 while in RakPos brings in samokat and resets the pose sprite to pose2.
        Do("click Pose", "frames 2", "click Pose", "frames 2", "click Shop", "frames 1", "click Button2", "frames 1");
        Assert.Equal("pose2", Get<Image>("Pose").sprite.name);
        // On samokat one click gives SitOnAssSamokat, and the next goes back to
        // HandsForwardSamokat.
        Do("click Pose", "frames 1");
        Assert.NotNull(Find("SitOnAssSamokat(Clone)"));
        Assert.Equal(1, Count("samokat(Clone)"));
        Do("click Pose", "frames 2");
        Assert.NotNull(Find("HandsForwardSamokat(Clone)"));
        Assert.Equal("pose2", Get<Image>("Pose").sprite.name);
        float size = Ui.scroll.size;
        Do("press Scrollbar");
        // Samokat motors get 400 + 300 × size, 100 below the car's.
        Assert.All(Find("samokat(Clone)").GetComponentsInChildren<WheelJoint2D>(), w => Assert.Equal(400 + 300 * size, w.motor.motorSpeed));
    }

    [Fact]
    public void RunEndsWithCountdownPanelAndOneSave()
    {
        // The saved 900 plus this run's 112 gives 1012, both in Save and in the file, with lvl0
        // marking level 1.
        Boot("sv=900");
        ToLevel(1);
        Do("press Scrollbar", "hit headpart earth 16.7");
        // Frames run one at a time, up to 600, so the countdown's first value 3 is caught before
        // the end panel appears.
        for (int i = 0; i < 600 && Find("countdown") == null; i++)
            Do("frames 1");
        Assert.True(ScoreStatic.score.isEnded);
        Assert.Equal("3", Get<Text>("countdown").text);
        Assert.Null(Find("EndPanel(Clone)"));
        Do("frames 240");
        Assert.Null(Find("countdown"));
        Assert.Null(Find("score"));
        Assert.Null(Find("Pose"));
        Assert.Equal("112", Get<Text>("ScoreEnd").text);
        Assert.Equal(1012, Save.score);
        Assert.Equal("1012", Saved("sv"));
        Assert.Equal("1", Saved("lvl0"));
        Assert.False(Get<Image>("pause").enabled);
        // 100 more frames leave the score at 1012, so the run is added only once; precision 1
        // compares the zoom to one decimal.
        Do("frames 100");
        Assert.Equal(1012, Save.score);
        Assert.Equal(2.5f, Camera.main.orthographicSize, 1);
    }

    [Fact]
    public void EndPanelOffersLevelsByScore()
    {
        // Each case is the level, the score before the run, and whether next and previous show. On
        // level 2, 999 gives only previous and 1000 only next; level 1 offers neither, and level 9
        // offers no next.
        foreach (var (level, score, next, previous) in new[] { (1, 0, false, false), (2, 999, false, true), (2, 1000, true, false), (9, 9999, false, true) })
        {
            // Boot resets the statics and the file, so no score carries over between cases.
            Boot();
            Save.score = score;
            ToLevel(level);
            EndRun();
            Assert.Equal(next, Find("nextLvl") != null);
            Assert.Equal(previous, Find("prevLvl") != null);
        }
    }

    [Fact]
    public void NavigationLoadsScenesWithInterstitials()
    {
        Save.score = 1000;
        ToLevel(2);
        EndRun();
        // Output captures the console, where a shown interstitial is reported; the scene index
        // changes only after the following frames.
        Assert.Contains("[ad shown", Output("click nextLvl"));
        Do("frames 2");
        Assert.Equal(3, Application.loadedLevel);
        EndRun();
        Do("click prevLvl", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        EndRun();
        Do("click repeatEnd", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(ScoreStatic.score.isEnded);
        EndRun();
        Do("click toMenuEnd", "frames 2");
        // The end panel's menu button lands on selectLvl with music playing, while the pause
        // menu's tomenu shows an ad and lands on mainMenu.
        Assert.Equal("selectLvl", Application.loadedLevelName);
        Assert.True(Get<AudioSource>("menuSnd(Clone)").isPlaying);
        Do("click Level2", "frames 2", "click pause", "frames 1");
        Assert.Contains("[ad shown", Output("click tomenu"));
        Do("frames 1");
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseStopsTimeAndSwapsTheButtons()
    {
        ToLevel(1);
        Do("click pause", "frames 1");
        // A timeScale of 0 makes Time.deltaTime 0 while frames still run; the second click
        // restores time and the buttons.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("dark"));
        Assert.NotNull(Find("repeat"));
        Assert.NotNull(Find("tomenu"));
        Assert.Null(Find("Pose"));
        Assert.Equal("playBtn", Get<Image>("pause").sprite.name);
        Do("click pause", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("dark"));
        Assert.Null(Find("repeat"));
        Assert.NotNull(Find("Pose"));
    }

    [Fact]
    public void GeneratorSlidersToggleAndMeat()
    {
        ToLevel(1);
        Do("slide sliderPower 200", "slide sliderMaxPower 50");
        Assert.Equal(200, Ui.fmg.motor.motorSpeed);
        Assert.Equal(50, Ui.fmg.motor.maxMotorTorque);
        Do("slide sliderPower 300");
        // Changing power afterwards leaves maxMotorTorque at 50.
        Assert.Equal(50, Ui.fmg.motor.maxMotorTorque);
        var camera = Camera.main.GetComponent<SmoothCamera>();
        Do("toggle generatorView on", "frames 5");
        Assert.True(camera.target == Find("generator").transform);
        Do("toggle generatorView off", "frames 1");
        Assert.True(camera.target == Find("bodypart").transform);
        Do("slide sliderMeat 10");
        Assert.All(Find("HandsForward(Clone)").GetComponentsInChildren<Game>(), g => Assert.Equal(10, g.meatInt));
    }

    [Fact]
    public void CameraFollowsTheBodyAndTheRespawn()
    {
        ToLevel(2);
        var camera = Camera.main.GetComponent<SmoothCamera>();
        Do("frames 120");
        var body = Find("bodypart").transform.position;
        // After 120 frames, 2 s, the camera sits offsetX beside the body and 0.75 above it, within
        // 0.05.
        Assert.Equal(body.x + camera.offsetX, Camera.main.transform.position.x, 0.05f);
        Assert.Equal(body.y + 0.75f, Camera.main.transform.position.y, 0.05f);
        Do("click Pose", "frames 3");
        Assert.True(camera.target == Find("SitOnAss(Clone)").transform.GetChild(1));
    }
}
