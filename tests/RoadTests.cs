/*
 * Checks road levels and the permissions flow. Each Steps.Play reloads a level by name. The
 * assertions read the summary line, GameManager.Instance and the static
 * AndroidPermissionsManager.Requests and Debug.Logged.
 */
using Xunit;

public class RoadTests
{
    [Fact]
    public void StoragePermissionsAreAskedOnAndroidOnlyUntilGranted()
    {
        // Without the android step nothing is requested; with it, deny, allow, allow gives 2
        // requests, so the answer after the grant is not asked.
        Steps.Play("permissions", "allow");
        Assert.Equal(0, AndroidPermissionsManager.Requests);
        Steps.Play("permissions", "android", "deny", "allow", "allow");
        Assert.Equal(2, AndroidPermissionsManager.Requests);
        Assert.Equal(new[] { "permissions denied", "permissions denied", "permissions granted", "permissions granted" }, UnityEngine.Debug.Logged);
    }

    [Theory]
    [InlineData("bike", "Bike", "camera on Bike2 with Rider2, map on Bike2, control off/on, Parking gone, Parking2 shown")]
    [InlineData("car", "Car", "camera on Car2, map on Car2, control off/on, Parking gone, Parking2 shown")]
    public void LevelMovesToTheSecondVehicleAtParkingCompletesAtParking2AndIsLostInWater(string level, string kind, string switched)
    {
        // The first vehicle at Parking hands camera, map and control to the second one, and the
        // second at Parking2 completes with objectives 0.
        Scene scene = Steps.Play(level);
        Assert.Contains("camera on " + kind + "1", scene.Line());
        scene.Step(kind + "1:Parking");
        Assert.Contains(switched, scene.Line());
        scene.Step(kind + "2:Parking2");
        Assert.Contains("complete, objectives 0, camera on " + kind + "2", scene.Line());
        Assert.Contains("control off/off, Parking gone, Parking2 gone", scene.Line());
        // Separate Plays show that the road keeps the level going and water loses it.
        Steps.Play(level, kind + "1:Road");
        Assert.False(GameManager.Instance.Lost);
        Steps.Play(level, kind + "1:Water");
        Assert.True(GameManager.Instance.Lost);
    }

    [Fact]
    public void ASecondGameLooseOnlyWarnsAndObjectivesStopAtZero()
    {
        Steps.Play("bike", "Bike1:Water");
        // A second GameLoose with reason 2 keeps reason 0 from the water loss and only logs a
        // warning.
        GameManager.Instance.GameLoose(2);
        Assert.Equal(0, GameManager.Instance.LooseReason);
        Assert.Contains("warning: level already lost, reason 2 ignored", UnityEngine.Debug.Logged);
        // Two TaskComplete calls must leave Objectives at 0, not below.
        GameManager.Instance.TaskComplete();
        GameManager.Instance.TaskComplete();
        Assert.Equal(0, GameManager.Instance.Objectives);
    }
}
