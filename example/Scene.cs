// The start's scenes, built from the game's classes as the engine's scene loader would; the tests use them too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one scene and keeps what Step and Line need. It holds every added object by name, the
/// scene's own state text and any extra step words, both set by the builder that Load picks.
/// </summary>
public class Scene
{
    /// <summary>
    /// Add stores each object here under its name, so a later object with the same name replaces
    /// the entry. Model, Plane and the two Parked marks that Marks adds to several vehicles are
    /// reachable only as the last one added.
    /// </summary>
    public readonly Dictionary<string, GameObject> things = new Dictionary<string, GameObject>();
    /// <summary>
    /// Set by each of the four builders and read only by Line.
    /// </summary>
    Func<string> state;
    /// <summary>
    /// Refuses every word until Permissions replaces it. In the other scenes, a step that is no
    /// move, number or setting throws in Step.
    /// </summary>
    Func<string, bool> word = step => false;

    // Level 1 with one objective, unless a step sets them as the level's start would.
    public static Scene Load(string name)
    {
        // Destroys the previous scene's objects and drops its coroutines, contacts and logs, and
        // resets the platform, so scenes can be loaded one after another in one process.
        Engine.Clear();
        // TimeOver and the GameManager singleton are not cleared by Engine.Clear, so they are
        // reset by hand before the new scene is built.
        GSF_GameController.TimeOver = false;
        GameManager game = GameManager.Instance;
        (game.CurrentLevel, game.Objectives, game.Complete, game.Lost, game.LooseReason) = (1, 1, false, false, 0);
        Scene scene = new Scene();
        // The name picks the builder, and bike and car share Road. An unknown name throws before
        // any object is built, and Program prints the message and exits with 2.
        Action build = name == "bike" || name == "car" ? () => scene.Road(name == "bike")
            : name == "boat" ? scene.Boat
            : name == "parking" ? scene.Parking
            : name == "permissions" ? scene.Permissions
            : throw new ArgumentException("unknown scene: " + name);
        build();
        // One frame runs before the start line, so every behaviour has had OnEnable and Start and
        // the first trigger contacts are known when state is first read.
        Engine.Frame();
        return scene;
    }

    // THING:PLACE, a number of seconds, level=N, objectives=N, or one of the scene's own words.
    public void Step(string step)
    {
        // Splitting on both signs makes "Car1:Parking" and "level=3" two parts each. The colon
        // check tells a move from a setting, so "level:3" is a move and throws unless a thing
        // named level exists. "a:b=c" gives three parts and falls through to the word check.
        string[] parts = step.Split(':', '=');
        if (parts.Length == 2 && step.Contains(':'))
        {
            // Puts THING at PLACE's world position. The frame lets the engine report contacts at
            // the new place. For example, "Car1:Parking" moves Car1 to (0, 0, 30), which overlaps
            // Parking's trigger.
            Thing(parts[0]).transform.position = Thing(parts[1]).transform.position;
            Engine.Frame();
        }
        else if ((parts[0] == "level" || parts[0] == "objectives") && parts.Length == 2 && int.TryParse(parts[1], out int value))
        {
            // No frame runs after a setting, so it takes effect only when a later step plays or
            // moves something.
            GameManager game = GameManager.Instance;
            (game.CurrentLevel, game.Objectives) = parts[0] == "level" ? (value, game.Objectives) : (game.CurrentLevel, value);
        }
        else if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Invariant culture reads "0.5" as half a second on any machine. Engine.Play rounds
            // the seconds to 0.02 s frames, so 0.5 runs 25 frames and 0.001 runs none.
            Engine.Play(seconds);
        }
        else if (!word(step))
        {
            // word both performs a scene word and says whether it knew it. A step nothing
            // recognises throws, and Program stops the run there.
            throw new ArgumentException("unknown step: " + step);
        }
    }

    /// <summary>
    /// Lost is checked before Complete, so a level that was completed and then lost prints lost
    /// with its reason. The objectives left and the scene's own state follow.
    /// </summary>
    public string Line()
    {
        GameManager game = GameManager.Instance;
        string outcome = game.Lost ? "lost (reason " + game.LooseReason + ")" : game.Complete ? "complete" : "playing";
        return outcome + ", objectives " + game.Objectives + ", " + state();
    }

    /// <summary>
    /// Unknown names throw ArgumentException, which Program prints as the error message.
    /// </summary>
    GameObject Thing(string name) => things.TryGetValue(name, out GameObject thing) ? thing : throw new ArgumentException("unknown thing or place: " + name);
    /// <summary>
    /// A destroyed object compares equal to null, so "gone" covers Destroy. activeSelf ignores
    /// parents, so a shown child of a hidden parent still prints shown.
    /// </summary>
    static string Shown(GameObject thing) => thing == null ? "gone" : thing.activeSelf ? "shown" : "hidden";
    static string On(bool on) => on ? "on" : "off";

    /// <summary>
    /// SetParent runs before localPosition is set, so x and z are offsets from the parent. For
    /// example, Sound1 under a dead zone at x 30 sits at world (30, 0, 0).
    /// </summary>
    GameObject Add(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.SetParent(parent?.transform);
        thing.transform.localPosition = new Vector3(x, 0, z);
        return things[name] = thing;
    }

    /// <summary>
    /// Makes a cube of side size whose centre is x and z off the object's position. The engine
    /// reports a contact only when at least one of two overlapping boxes is a trigger.
    /// </summary>
    static void Box(GameObject thing, float size, bool trigger = false, float x = 0, float z = 0)
    {
        Collider box = thing.AddComponent<Collider>();
        (box.size, box.center, box.isTrigger) = (new Vector3(size, size, size), new Vector3(x, 0, z), trigger);
    }

    /// <summary>
    /// A 4-wide trigger with two child sound objects handed to DeadZone. It is stored as
    /// "DeadZone", so it can be used as a PLACE in both Road and Boat.
    /// </summary>
    DeadZone DeadZone(float x, float z)
    {
        GameObject zone = Add("DeadZone", x, z);
        Box(zone, 4, true);
        DeadZone deadZone = zone.AddComponent<DeadZone>();
        (deadZone.sound1, deadZone.sound2) = (Add("Sound1", 0, 0, zone), Add("Sound2", 0, 0, zone));
        return deadZone;
    }

    /// <summary>
    /// Vehicle 1 sits at the origin and vehicle 2 at x 10, both Player-tagged under one parent.
    /// Parking (z 30), Parking2 (x 10, z 30), Water (x -30) and the dead zone (x 30) lie far enough
    /// apart that a vehicle moved onto one touches no other.
    /// </summary>
    void Road(bool bike)
    {
        string kind = bike ? "Bike" : "Car";
        GameObject vehicles = Add(kind + "s"), first = Add(kind + "1", 0, 0, vehicles, "Player"), second = Add(kind + "2", 10, 0, vehicles, "Player");
        GameObject camera = Add(kind + "Camera"), spawner = Add("TrafficSpawner", 0, -10);
        GameObject parking = Add("Parking", 0, 30), parking2 = Add("Parking2", 10, 30);
        CanvasGroup controls = Add(kind + "Controls").AddComponent<CanvasGroup>();
        bl_MiniMap map = Add("MiniMap").AddComponent<bl_MiniMap>();
        foreach (GameObject thing in new[] { first, second, parking, parking2, Add("Water", -30, 0, null, "Water") })
        {
            // Only the Player-tagged vehicles get solid 2-wide boxes; the parkings and Water
            // become 4-wide triggers.
            Box(thing, thing.tag == "Player" ? 2 : 4, thing.tag != "Player");
        }
        parking.AddComponent<bl_MiniMapItem>();
        parking2.AddComponent<bl_MiniMapItem>();
        // Inactive objects take no part in contacts, so moving a vehicle onto Parking2 does
        // nothing until something shows it.
        parking2.SetActive(false);
        DeadZone deadZone = DeadZone(30, 0);
        // The road gets no box, so moving a vehicle here takes it out of every trigger.
        Add("Road", 0, -30);
        Func<GameObject, bool> control;
        Func<string> follows;
        // The bike and car branches differ only in component types. In both, the second vehicle
        // starts with control off, and control and follows read the matching fields for the state
        // line.
        if (bike)
        {
            BikeChange change = vehicles.AddComponent<BikeChange>();
            BikeCamera follow = camera.AddComponent<BikeCamera>();
            (change.Bike1, change.Bike2, change.BikeCamera, change.BikeControls, change.Parking2, change.map, change.TrafficSponer) = (first.transform, second.transform, camera, controls, parking2, map, spawner);
            (change.Bike1Player, change.Bike2Player) = (Add("Rider1", 0, 0, first).transform, Add("Rider2", 0, 0, second).transform);
            first.AddComponent<BikeControl>();
            second.AddComponent<BikeControl>().activeControl = false;
            control = v => v.GetComponent<BikeControl>().activeControl;
            follows = () => follow.target + " with " + follow.BikerMan;
        }
        else
        {
            CarChange change = vehicles.AddComponent<CarChange>();
            RCC_Camera follow = camera.AddComponent<RCC_Camera>();
            (change.Car1, change.Car2, change.CarCamera, change.CarControls, change.Parking2, change.map, change.TrafficSponer) = (first.transform, second.transform, camera, controls, parking2, map, spawner);
            first.AddComponent<RCC_CarControllerV3>();
            second.AddComponent<RCC_CarControllerV3>().canControl = false;
            control = v => v.GetComponent<RCC_CarControllerV3>().canControl;
            follows = () => follow.playerCar.name;
        }
        // Every part is read when Line runs. The controls count as shown only when the CanvasGroup
        // alpha is exactly 1.
        state = () => "camera on " + follows() + ", map on " + map.m_Target + ", control " + On(control(first)) + "/" + On(control(second))
            + ", Parking " + Shown(parking) + ", Parking2 " + Shown(parking2) + ", controls " + (controls.alpha == 1 ? "shown" : "hidden")
            + ", spawner under " + spawner.transform.parent + ", dead zone sounds " + On(deadZone.sound1.activeSelf) + "/" + On(deadZone.sound2.activeSelf);
    }

    // The buoy is in the enemy's range; the ship, mine, dead zone and dock are not.
    void Boat()
    {
        // The enemy's 40-wide trigger reaches 20 from its centre, or 21 against the ship's 2-wide
        // box. At the start the ship is 60 away, so no contact begins until something closes the
        // gap.
        GameObject ship = Add("Ship", 0, -60, null, "Player"), enemy = Add("Enemy"), mine = Add("Mine", 60), bar = Add("HealthBar");
        GameObject explosion = Add("Explosion", 0, 0, Add("Particles", 0, 0, null, "Particle"));
        ShipController input = ship.AddComponent<ShipController>();
        DamageManager damage = ship.AddComponent<DamageManager>();
        Rigidbody body = ship.AddComponent<Rigidbody>();
        body.isKinematic = true;
        EnemyShip chaser = enemy.AddComponent<EnemyShip>();
        AILook ai = enemy.AddComponent<AILook>();
        // A disabled behaviour gets no Start or Update from the engine until it is enabled again.
        ai.enabled = false;
        (chaser.target, chaser.speed, chaser.ShipAttack, chaser.RaycastPoint) = (ship.transform, 6, enemy.AddComponent<AudioSource>(), Add("RaycastPoint", 0, 3, enemy).transform);
        Box(ship, 2);
        Box(enemy, 40, true);
        // The Hull is a solid Enemy-tagged child. Contact walks up the parents, so messages for
        // the Hull also reach the enemy's behaviours.
        Box(Add("Hull", 0, 0, enemy, "Enemy"), 4);
        Box(mine, 2, true);
        mine.AddComponent<Explode>().Blast = mine.AddComponent<AudioSource>();
        explosion.AddComponent<ExplosiveParticles>();
        explosion.SetActive(false);
        Slider slider = bar.AddComponent<Slider>();
        Image fill = Add("Fill", 0, 0, bar).AddComponent<Image>();
        bar.AddComponent<PlayerHealth>().Fill = fill;
        DeadZone(0, -100);
        Add("Buoy", 0, 15);
        Add("Dock", -60);
        // Once the enemy is destroyed it compares equal to null, so its components are no longer
        // read. At the start the distance prints as 60.
        state = () => (enemy == null ? "enemy gone" : FormattableString.Invariant($"enemy {(ship.transform.position - enemy.transform.position).magnitude:0.##} away, AI {On(ai.enabled)}, attack {On(chaser.ShipAttack.isPlaying)}"))
            + ", HP " + damage.HP + ", input " + On(input.controlledByInput) + ", kinematic " + On(body.isKinematic) + ", bar " + slider.value + " " + fill.color
            + ", explosion " + (explosion.activeSelf ? "at " + explosion.transform.position : "hidden") + ", mine " + Shown(mine);
    }

    void Parking()
    {
        // Zone is a 6-wide trigger at the origin under ZoneMarker. Bay is another one at z 40.
        GameObject marker = Add("ZoneMarker"), zone = Add("Zone", 0, 0, marker), slider = Add("ParkingSlider"), boats = Add("ParkedBoats", 0, 0, null, "ParkedBoats");
        // The vehicles lie 20 apart along x, clear of both triggers until moved.
        GameObject bike = Vehicle("Bike", 20), truck = Vehicle("Truck", 40), trailer = Vehicle("Truck_Trailer", 60), boat = Vehicle("Boat", 80), bay = Add("Bay", 0, 40);
        marker.AddComponent<bl_MiniMapItem>();
        Box(zone, 6, true);
        Box(bay, 6, true);
        bay.AddComponent<ParkingCheck>();
        slider.AddComponent<Slider>();
        ParkingSlider filler = slider.AddComponent<ParkingSlider>();
        Text percent = Add("Percent", 0, 0, slider).AddComponent<Text>();
        filler.TextIndicator = percent.transform;
        // speed has no public access, so reflection sets it to 50. GetField gives null if the
        // field is renamed, and SetValue then throws.
        typeof(ParkingSlider).GetField("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(filler, 50f);
        slider.SetActive(false);
        zone.AddComponent<TriggerCheck>().parkingSlider = slider;
        BikeControl bikeControl = bike.AddComponent<BikeControl>();
        GameObject rider = Add("Player", 0, 0, Add("Body", 0, 0, bike));
        RCC_CarControllerV3 truckControl = truck.AddComponent<RCC_CarControllerV3>(), trailerControl = trailer.AddComponent<RCC_CarControllerV3>();
        ShipController boatControl = boat.AddComponent<ShipController>();
        // The truck carries its marks itself, while the trailer's go under a Model_Trailer child.
        GameObject truckModel = Marks(truck), trailerModel = Marks(Add("Model_Trailer", 0, 0, trailer));
        GameObject[] parked = new GameObject[4];
        // Each of the four parked boats gets its own marks and starts hidden.
        for (int i = 0; i < 4; i++)
        {
            Marks(parked[i] = Add("ParkedBoat" + i, 0, 0, boats));
            parked[i].SetActive(false);
        }
        // Vehicle tags the lorry Player; it is retagged Truck here.
        Vehicle("Lorry", 100).tag = "Truck";
        // A vehicle moved onto Edge (z 4) has its corner boxes at z 2 and z 6. Against Zone's
        // reach of 3 + 0.25 = 3.25, only the two at z 2 touch it. Moved onto Zone itself, all four
        // do.
        Add("Edge", 0, 4);
        Add("Road", 0, -40);
        // Vehicle gave each of these a Rigidbody, so the constraints check never meets a missing
        // component.
        Func<GameObject, bool, string> park = (v, control) => v.name + " " + Shown(v) + " control " + On(control) + (v.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll ? " frozen" : "");
        state = () => "points in zone " + TriggerCheck.parkingTrigger + ", in bay " + ParkingCheck.parkingTrigger + ", slider " + Shown(slider) + " " + percent.text
            + ", " + park(bike, bikeControl.activeControl) + " rider " + Shown(rider) + ", " + park(truck, truckControl.canControl) + " model " + Shown(truckModel)
            + ", " + park(trailer, trailerControl.canControl) + " model " + Shown(trailerModel) + ", " + park(boat, boatControl.enabled)
            + ", parked boats shown: " + string.Join(" ", Array.FindAll(parked, p => p.activeSelf)) + ", marker " + (marker.GetComponent<bl_MiniMapItem>() == null ? "gone" : "shown");
    }

    /// <summary>
    /// Places a Player-tagged object at (x, 0, 0) with a Rigidbody and four solid 0.5 boxes centred
    /// at x ±1 and z ±2 from it.
    /// </summary>
    GameObject Vehicle(string name, float x)
    {
        GameObject vehicle = Add(name, x, 0, null, "Player");
        vehicle.AddComponent<Rigidbody>();
        foreach ((float side, float end) in new[] { (-1f, -2f), (-1f, 2f), (1f, -2f), (1f, 2f) })
        {
            Box(vehicle, 0.5f, false, side, end);
        }
        return vehicle;
    }

    // What TriggerCheck shows and hides on a parked vehicle; the Plane's first child is its parked model.
    GameObject Marks(GameObject vehicle)
    {
        // Children are added in this order, so GetChild on the vehicle gives Plane, then Parked 2,
        // then Parked 1, after any children it already had.
        GameObject model = Add("Model", 0, 0, Add("Plane", 0, 0, vehicle));
        model.SetActive(false);
        Add("Parked 2", 0, 0, vehicle);
        Add("Parked 1", 0, 0, vehicle);
        return model;
    }

    // Each `allow` or `deny` is a start of the game, the user answering so if asked.
    void Permissions()
    {
        // Resets the stub's grants and request count, which Engine.Clear leaves alone, so each
        // load starts with nothing granted and nothing asked.
        AndroidPermissionsManager.GrantedPermissions.Clear();
        AndroidPermissionsManager.Requests = 0;
        bool asked = false;
        // "allow" and "deny" set the user's answer and start the permission usage once. "android"
        // only switches the platform, which Clear had set to LinuxPlayer.
        word = step =>
        {
            int before = AndroidPermissionsManager.Requests;
            AndroidPermissionsManager.UserAllows = step == "allow";
            Application.platform = step == "android" ? RuntimePlatform.Android : Application.platform;
            if (step == "allow" || step == "deny")
            {
                AndroidPermissionsUsage.Instance.InitiatePermissionsUsage();
            }
            // Compares Requests before and after, so asked describes this step only. An "android"
            // step always leaves it false.
            asked = AndroidPermissionsManager.Requests > before;
            return step == "android" || step == "allow" || step == "deny";
        };
        state = () => "platform " + Application.platform + ", user " + (asked ? "asked" : "not asked");
    }
}
