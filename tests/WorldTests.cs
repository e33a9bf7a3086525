/*
 * Checks a level's physics: scores and breakage by limb, surface and number, coins, car wheels,
 * the spring, the swinging ball, the draggable crate, timed sounds and panels, and the push
 * trigger. Each test starts in level 1, entered by the constructor after Play has booted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    public WorldTests() => ToLevel(1);

    /// <summary>
    /// Returns how much scoreInt grows from one command, so each hit is checked on its own.
    /// </summary>
    int Scored(string hit)
    {
        int before = ScoreStatic.score.scoreInt;
        Do(hit);
        return ScoreStatic.score.scoreInt - before;
    }

    [Fact]
    public void HitsScoreBruisesFracturesAndDetachLimbs()
    {
        var head = Find("headpart");
        // A head hit on earth at 16.7 scores 112, counts one ushib and one perelom, shows the
        // marker children, halves timeScale and zooms in with one hit sound; a hand hit at 8 then
        // adds no second sound.
        Assert.Equal(112, Scored("hit headpart earth 16.7"));
        Assert.Equal(1, ScoreStatic.score.ushib);
        Assert.Equal(1, ScoreStatic.score.perelom);
        Assert.True(head.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Find("HandsForward(Clone)").GetComponentsInChildren<Game>().All(g => g.transform.GetChild(0).gameObject.activeSelf));
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Camera.main.orthographicSize < 8);
        Assert.Equal(1, Count("hitSnd(Clone)"));
        Assert.Equal(8, Scored("hit hand1 wall 8"));
        Assert.Equal(1, Count("hitSnd(Clone)"));
        // By 130 frames the head's marker is hidden and timeScale is back to 1.
        Do("frames 130");
        Assert.False(head.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Assert.Equal(1500, Scored("hit headpart spikes 15"));
        Assert.True(Find("redScull(Clone)").transform.parent == head.transform);
        Do("hit headpart spring 5");
        Assert.Equal(1, Count("bounceSnd(Clone)"));

        // At 40 the leg's hinge is disabled and its third child shown, and the head starts
        // emitting.
        Do("hit leg1 earth 40", "hit headpart earth 40", "frames 1");
        Assert.False(Get<HingeJoint2D>("leg1").enabled);
        Assert.True(Find("leg1").transform.GetChild(2).gameObject.activeSelf);
        Assert.True(Get<ParticleSystem>("headpart").enableEmission);
    }

    [Fact]
    public void ThornsWeighEveryLimb()
    {
        // At 15 the head gives 1500, the body 750 and a hand or leg 600; at 10 the head and body
        // give 250 and a hand or leg 150.
        Assert.Equal(1500, Scored("hit headpart spikes 15"));
        Assert.Equal(750, Scored("hit bodypart spikes 15"));
        Assert.Equal(600, Scored("hit hand2 spikes 15"));
        Assert.Equal(600, Scored("hit leg2 spikes 15"));
        Assert.Equal(250, Scored("hit headpart spikes 10"));
        Assert.Equal(250, Scored("hit bodypart spikes 10"));
        Assert.Equal(150, Scored("hit hand2 spikes 10"));
        Assert.Equal(150, Scored("hit leg2 spikes 10"));
    }

    [Fact]
    public void CoinIsCountedAndGoneOnTheNextVisit()
    {
        // The coin is recorded in coinsPicked[0], so after a restart it stays gone and is not
        // counted again.
        Do("touch headpart coin", "frames 1");
        Assert.Equal(1, Save.coins);
        Assert.Equal(1, Save.coinsPicked[0]);
        Assert.Null(Find("coin"));
        Do("click pause", "frames 1", "click repeat", "frames 2");
        Assert.Null(Find("coin"));
        Assert.Equal(1, Save.coins);
    }

    [Fact]
    public void CarLosesItsWheelsAtSpeed()
    {
        Save.coins = 15;
        Do("click Shop", "frames 1", "click Button6", "frames 2");
        var wheels = Find("car1(Clone)").GetComponentsInChildren<WheelJoint2D>();
        // The wheels come off between 7 and 8: at 7 all joints stay enabled, at 8 all are
        // disabled.
        Do("hit car1(Clone) wall 7");
        Assert.All(wheels, w => Assert.True(w.enabled));
        Do("hit car1(Clone) wall 8");
        Assert.All(wheels, w => Assert.False(w.enabled));
    }

    [Fact]
    public void SpringPushesAndSoftensLightBodies()
    {
        var spring = Find("spring");
        var pruzh = spring.GetComponent<PruzhScript>();
        var head = Get<Rigidbody2D>("headpart");
        // On contact the head's velocity becomes (120, 60), bounciness drops to 0 and col is set;
        // on exit bounciness returns to 4.1.
        spring.SendMessage("OnCollisionEnter2D", new Collision2D(head.gameObject));
        Assert.Equal(new Vector2(120, 60), head.velocity);
        Assert.Equal(0, pruzh.pruzh.bounciness);
        Assert.True(spring.GetComponent<Animator>().GetBool("col"));
        spring.SendMessage("OnCollisionExit2D", new Collision2D(head.gameObject));
        Assert.Equal(4.1f, pruzh.pruzh.bounciness);
        Assert.False(spring.GetComponent<Animator>().GetBool("col"));

        // With leftPool set and a mass of 30, the push points left, (-4, 2), and bounciness stays
        // at 4.1.
        pruzh.leftPool = true;
        head.velocity = new Vector2(0, 0);
        head.mass = 30;
        spring.SendMessage("OnCollisionEnter2D", new Collision2D(head.gameObject));
        Assert.Equal(new Vector2(-4, 2), head.velocity);
        Assert.Equal(4.1f, pruzh.pruzh.bounciness);
    }

    [Fact]
    public void BallMotorFollowsItsSwing()
    {
        var ball = Find("ball");
        var hinge = ball.GetComponent<HingeJoint2D>();
        // At 50 degrees the motor speed is 0, at 90 about 70.71, at -90 the same with the sign
        // flipped, and 0 while paused.
        ball.transform.rotation = Quaternion.Euler(0, 0, 50);
        Do("frames 1");
        Assert.Equal(0, hinge.motor.motorSpeed);
        ball.transform.rotation = Quaternion.Euler(0, 0, 90);
        Do("frames 1");
        Assert.Equal(70.71f, hinge.motor.motorSpeed, 0.01f);
        ball.transform.rotation = Quaternion.Euler(0, 0, -90);
        Do("frames 1");
        Assert.Equal(-70.71f, hinge.motor.motorSpeed, 0.01f);
        Do("click pause", "frames 2");
        Assert.Equal(0, hinge.motor.motorSpeed);
    }

    [Fact]
    public void CrateFollowsThePointerWhilePressed()
    {
        var crate = Find("crate").transform;
        // With the pointer at 1280, 720 the pressed crate sits 8 × 16/9 ≈ 14.22 right of the
        // camera, 8 above it and 10 ahead on z; after release it keeps its place.
        Do("mouse 1280 720", "press crate", "frames 1");
        var cam = Camera.main;
        Assert.Equal(cam.transform.position.x + 8 * 16 / 9f, crate.position.x, 0.01f);
        Assert.Equal(cam.transform.position.y + 8, crate.position.y, 0.01f);
        Assert.Equal(cam.transform.position.z + 10, crate.position.z, 0.01f);
        var held = crate.position;
        Do("release crate", "mouse 0 0", "frames 1");
        Assert.Equal(held, crate.position);
    }

    [Fact]
    public void SoundsAndBlackPanelAreTimed()
    {
        // A hit sound lasts more than 115 frames and less than 125.
        Do("hit headpart earth 9", "frames 115");
        Assert.Equal(1, Count("hitSnd(Clone)"));
        Do("frames 10");
        Assert.Equal(0, Count("hitSnd(Clone)"));
        // showPanel stops the game music within a frame; the black panel is under Canvas at frame
        // 94 and gone by 97.
        AudioController.showPanel();
        Do("frames 1");
        Assert.Equal(0, Count("gameSnd(Clone)"));
        Do("frames 93");
        Assert.True(Find("blackPnl(Clone)").transform.parent == Find("Canvas").transform);
        Do("frames 3");
        Assert.Null(Find("blackPnl(Clone)"));
    }

    [Fact]
    public void PushTriggerNotesWhatEntersIt()
    {
        Do("touch headpart pushTrigger");
        Assert.True(Get<PushScript>("pushTrigger").pushed);
    }
}
