/*
 * Checks parking zones by moving a vehicle into a zone and stepping time. The slider should show
 * first. Then the vehicle is parked, the slider is hidden, the marker is gone and a single task
 * complete is logged. Another test sets the static GSF_GameController.TimeOver before its steps
 * run, and the truck bay test is judged only by GameManager.Instance.Complete.
 */
using Xunit;

public class ParkingTests
{
    /// <summary>
    /// The two objectives rows differ only in whether the rider stays shown, and the level 6 row
    /// expects the boat hidden and the parked boats listed.
    /// </summary>
    [Theory]
    [InlineData("objectives=1", "Bike", "Bike shown control off frozen rider shown")]
    [InlineData("objectives=2", "Bike", "Bike shown control off frozen rider hidden")]
    [InlineData("level=1", "Truck", "Truck shown control off frozen model shown")]
    [InlineData("level=6", "Boat", "Boat hidden control off frozen, parked boats shown: ParkedBoat1,")]
    public void ZoneParksAVehicleWithFourPointsInForTwoSeconds(string setting, string vehicle, string parked)
    {
        // At 1.9 the slider is up but nothing is parked yet; a further 3 goes well past.
        Scene scene = Steps.Play("parking", setting, vehicle + ":Zone", "1.9");
        Assert.Contains("slider shown", scene.Line());
        scene.Step("3");
        Assert.Contains(parked, scene.Line());
        Assert.Contains("slider hidden", scene.Line());
        Assert.EndsWith("marker gone", scene.Line());
        // Single means exactly one logged line starts with task complete.
        Assert.Single(UnityEngine.Debug.Logged, log => log.StartsWith("task complete"));
    }

    [Fact]
    public void TrailerParkedAfterTheTruckShowsItsOwnModel()
    {
        // The truck parks and then leaves for the road; the marker gets a bl_MiniMapItem and the
        // zone is toggled off and on before the trailer enters.
        Scene scene = Steps.Play("parking", "Truck:Zone", "3", "Truck:Road");
        scene.things["ZoneMarker"].AddComponent<bl_MiniMapItem>();
        scene.things["Zone"].SetActive(false);
        scene.things["Zone"].SetActive(true);
        scene.Step("Truck_Trailer:Zone");
        scene.Step("3");
        Assert.Contains("Truck_Trailer shown control off frozen model shown", scene.Line());
    }

    [Theory]
    [InlineData(false, "Truck:Edge", "3")]
    [InlineData(false, "Truck:Zone", "1", "Truck:Road", "2")]
    [InlineData(true, "Truck:Zone", "3")]
    public void ZoneCountsNothingUnlessFourPointsStayInBeforeTimeOver(bool timeOver, params string[] steps)
    {
        Scene scene = Steps.Play("parking");
        // TimeOver is set before any step, so it holds for the whole run.
        GSF_GameController.TimeOver = timeOver;
        System.Array.ForEach(steps, scene.Step);
        Assert.Contains("playing, objectives 1, points in zone", scene.Line());
        Assert.Contains("slider hidden", scene.Line());
        Assert.Contains("Truck shown control on model hidden", scene.Line());
    }

    [Fact]
    public void ParkingBarFillsAtItsSpeedToDone()
    {
        // After 1 the slider reads 51%, and after 1 more it shows DONE!!
        Scene scene = Steps.Play("parking", "Bike:Zone", "1");
        Assert.Contains("slider shown 51%", scene.Line());
        scene.Step("1");
        Assert.Contains("DONE!!", scene.Line());
    }

    [Fact]
    public void TruckBayCompletesWithFourPointsInForThreeSeconds()
    {
        // Only a full 3 in the bay sets Complete: 2.9 is not enough, and 2 in followed by 2 on the
        // road does not count.
        Steps.Play("parking", "Lorry:Bay", "2", "Lorry:Road", "2");
        Assert.False(GameManager.Instance.Complete);
        Steps.Play("parking", "Lorry:Bay", "2.9");
        Assert.False(GameManager.Instance.Complete);
        Steps.Play("parking", "Lorry:Bay", "3");
        Assert.True(GameManager.Instance.Complete);
    }
}
