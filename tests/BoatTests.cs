/*
 * Checks boat-level behaviour through scripted scenes. Each Steps.Play call loads a level and runs
 * its step strings in order. The assertions then read the scene's summary line, its named objects
 * and the shared GameManager.Instance. Each Lost check reads GameManager.Instance right after the
 * Play it follows.
 */
using UnityEngine;
using Xunit;

public class BoatTests
{
    /// <summary>
    /// Each row pairs a level setting with the sounds text expected once the bike reaches DeadZone;
    /// only that text differs between rows.
    /// </summary>
    [Theory]
    [InlineData("level=3", "sounds off/off")]
    [InlineData("level=4", "sounds on/on")]
    public void DeadZoneLosesAPlayerThatIsNoShipButLetsAShipThrough(string level, string sounds)
    {
        Assert.Contains(sounds, Steps.Play("bike", level, "Bike1:DeadZone").Line());
        Assert.True(GameManager.Instance.Lost);
        // A fresh boat Play follows, so Lost must be false for the ship in the same dead zone.
        Steps.Play("boat", "Ship:DeadZone");
        Assert.False(GameManager.Instance.Lost);
    }

    [Fact]
    public void EnemyShipChasesInRangeStopsOutOfRangeAndRamsWithinTenAhead()
    {
        // Two Plays compare the ship moved on to the dock, with the enemy 60 away and idle,
        // against the ship left at the buoy, where AI and attack turn on.
        Scene scene = Steps.Play("boat", "Ship:Buoy", "Ship:Dock", "2");
        Assert.Contains("playing, objectives 1, enemy 60 away, AI off, attack off", scene.Line());
        scene = Steps.Play("boat", "Ship:Buoy");
        Assert.Contains("AI on, attack on", scene.Line());
        // One more step of 1 ends in a loss at 13.92 away, and the explosion must sit exactly
        // where the enemy is.
        scene.Step("1");
        Assert.Contains("lost (reason 0), objectives 1, enemy 13.92 away, AI off", scene.Line());
        Assert.Equal(scene.things["Enemy"].transform.position, scene.things["Explosion"].transform.position);
    }

    [Fact]
    public void MineSinksTheShipAndEveryEnemyHoldsItsHpAtZero()
    {
        Scene scene = Steps.Play("boat", "Ship:Mine");
        Assert.Contains("lost (reason 0), objectives 1, enemy 60 away, AI off, attack off, HP 0, input off, kinematic off, bar 0 RGB(1, 0, 0), explosion at (60, 0, 0)", scene.Line());
        Assert.True(scene.things["Mine"].GetComponent<AudioSource>().isPlaying);
        // Setting HP to 50 and stepping 0.02 shows that HP is held at 0 once the level is lost.
        scene.things["Ship"].GetComponent<DamageManager>().HP = 50;
        scene.Step("0.02");
        Assert.Contains("HP 0", scene.Line());
        // An enemy on the mine removes both objects without losing the level.
        scene = Steps.Play("boat", "Enemy:Mine");
        Assert.True(scene.things["Enemy"] == null && scene.things["Mine"] == null && !GameManager.Instance.Lost);
    }

    [Fact]
    public void ExplosionHidesItselfTwoSecondsAfterItShows()
    {
        Scene scene = Steps.Play("boat", "Ship:Mine", "1.9");
        Assert.True(scene.things["Explosion"].activeSelf);
        // 1.9 plus 0.2 makes 2.1 in total, so the explosion is checked just before and just after
        // two.
        scene.Step("0.2");
        Assert.False(scene.things["Explosion"].activeSelf);
    }

    [Fact]
    public void HealthBarFollowsTheHpFromGreenToRed()
    {
        Scene scene = Steps.Play("boat");
        // At HP 50 the bar reads 50, with red and green at 0.5 each, halfway from green to red.
        scene.things["Ship"].GetComponent<DamageManager>().HP = 50;
        scene.Step("0.02");
        Assert.Contains("bar 50 RGB(0.5, 0.5, 0)", scene.Line());
    }
}
