/*
 * Checks the waypoint walkers, the patrolling enemy and smaller world scripts: wheel, billboard,
 * arrow, root motion, spawn points, promos and contact damage. Walkers get a 20-unit square of
 * four waypoints and a start index, then run until a chosen index is reached while the tests check
 * destinations and where switches happen. Stopping is driven by trigger messages carrying
 * colliders of a chosen tag, so each test's order of Stay and Exit calls is what it controls.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : SceneTest
{
    static readonly Vector3[] Wp = { V(0, 0, 0), V(20, 0, 0), V(20, 0, 20), V(0, 0, 20) };

    /// <summary>
    /// isStopedByCharacter is static on both walker types, so it is reset here or a stop would
    /// carry into the next test.
    /// </summary>
    public WorldTests()
    {
        foreach (var t in new[] { typeof(NavMeshTrafficAI), typeof(NavMeshCivAI) }) Host.SetField(t, "isStopedByCharacter", false);
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static void Near(Vector3 e, Vector3 a) => Assert.True(Vector3.Distance(e, a) < 0.01f);

    static NavMeshAgent Ag(Component c) => c.GetComponent<NavMeshAgent>();

    static GameObject At(Vector3 p)
    {
        var point = Host.Empty("Point");
        point.transform.position = p;
        return point;
    }

    /// <summary>
    /// dynamic lets one helper set the same fields on both walker types. The four points sit as
    /// children of wpp, the waypoints array starts as four empty slots, and speed 10 is what the
    /// distances below rely on.
    /// </summary>
    static T Walk<T>(int index, string tag = "Untagged") where T : Component, new() => Host.Make<T>("Walker", w =>
    {
        dynamic d = w;
        d.wpp = Host.Empty("Waypoints");
        foreach (var p in Wp) At(p).transform.parent = d.wpp.transform;
        d.waypoints = new GameObject[4];
        d.spawnIndex = d.nextWayPointIndex = index;
        w.gameObject.AddComponent<NavMeshAgent>().speed = 10;
    }, tag);

    /// <summary>
    /// Each call makes a fresh collider with that tag.
    /// </summary>
    static Collider Body(string tag) => Host.Make<Collider>(tag, tag: tag);

    static void Stay(Component c, string tag) => c.gameObject.SendMessage("OnTriggerStay", Body(tag));

    static void Exit(Component c, string tag) => c.gameObject.SendMessage("OnTriggerExit", Body(tag));

    static void Hit(Component c, string tag) => c.gameObject.SendMessage("OnCollisionEnter", new Collision(Body(tag).gameObject));

    [Fact]
    public void TrafficDrivesAndStopsForThePlayer()
    {
        // From index 1, one frame moves the car 0.2 toward its destination Wp[2]. It switches to
        // Wp[3] 2.5 to 3 units early. Exiting the Player re-enables it, and it covers 5 units in
        // 0.5 s.
        var car = Walk<NavMeshTrafficAI>(1, "Traffic");
        var wheel = Host.Make<SWSWheelRotation>("Wheel", w => w.transform.parent = car.transform);
        Host.Frame();
        Near(V(20, 0, 0.2f), car.transform.position);
        Near(Wp[2], Ag(car).destination);
        Host.Run(5f, () => car.nextWayPointIndex == 3);
        Near(Wp[3], Ag(car).destination);
        Assert.InRange(Vector3.Distance(Wp[2], car.transform.position), 2.5f, 3f);
        Stay(car, "Player");
        var at = car.transform.position;
        Assert.False(Ag(car).enabled || wheel.enabled);
        Exit(car, "Player");
        Host.Run(0.5f);
        Assert.True(wheel.enabled);
        Assert.Equal(5f, Vector3.Distance(at, car.transform.position), 1);
    }

    [Fact]
    public void CivilianWalksAndStopsForThePlayer()
    {
        // Unlike the car, the civilian's first destination is the waypoint at its own index.
        var civ = Walk<NavMeshCivAI>(1);
        Host.Frame();
        Near(Wp[1], Ag(civ).destination);
        Stay(civ, "Player");
        Assert.False(Ag(civ).enabled);
        Exit(civ, "Player");
        Assert.True(Ag(civ).enabled);
    }

    [Fact]
    public void WalkersWrapToTheFirstWaypoint()
    {
        // Index 3 wraps to Wp[0], so walkers starting at 2 and 3 both head for Wp[0] after Wp[3].
        var car = Walk<NavMeshTrafficAI>(2, "Traffic");
        var civ = Walk<NavMeshCivAI>(3);
        var last = Walk<NavMeshTrafficAI>(3, "Traffic");
        Host.Frame();
        Near(Wp[0], Ag(last).destination);
        Host.Run(3f, () => car.nextWayPointIndex == 0 && civ.nextWayPointIndex == 0);
        Near(Wp[0], Ag(car).destination);
        Near(Wp[0], Ag(civ).destination);
        Assert.InRange(Vector3.Distance(Wp[3], civ.transform.position), 2.5f, 3f);
    }

    [Fact]
    public void TrafficSharesItsStopFlag()
    {
        // Traffic or Enemy contact alone stops nothing. After a Player contact on a, a Traffic
        // contact stops b too, since traffic shares one flag. The civilian keeps its own flag and
        // runs on.
        var a = Walk<NavMeshTrafficAI>(0, "Traffic");
        var b = Walk<NavMeshTrafficAI>(0, "Traffic");
        var civ = Walk<NavMeshCivAI>(0);
        Host.Frame();
        Stay(b, "Traffic");
        Stay(a, "Enemy");
        Assert.True(Ag(a).enabled && Ag(b).enabled);
        Stay(a, "Player");
        Stay(b, "Traffic");
        Stay(civ, "Traffic");
        Assert.False(Ag(a).enabled || Ag(b).enabled);
        Assert.True(Ag(civ).enabled);
        Exit(a, "Enemy");
        Exit(b, "Traffic");
        Stay(b, "Traffic");
        Assert.True(Ag(a).enabled && Ag(b).enabled);
    }

    [Fact]
    public void CivilianStopRules()
    {
        // An Enemy contact on c sets the civilians' flag, so a Traffic contact then stops d. e,
        // tagged enemycar, ignores the Player. After the Enemy exit d runs, but c, retagged
        // enemycar, stays stopped.
        var c = Walk<NavMeshCivAI>(0);
        var d = Walk<NavMeshCivAI>(0);
        var e = Walk<NavMeshCivAI>(0, "enemycar");
        Host.Frame();
        Stay(d, "Traffic");
        Assert.True(Ag(d).enabled);
        Stay(c, "Enemy");
        Stay(d, "Traffic");
        Stay(e, "Player");
        Assert.False(Ag(c).enabled || Ag(d).enabled);
        Assert.True(Ag(e).enabled);
        Exit(d, "Enemy");
        Stay(d, "Traffic");
        c.gameObject.tag = "enemycar";
        Exit(c, "Enemy");
        Assert.True(Ag(d).enabled && !Ag(c).enabled);
    }

    [Fact]
    public void PatrolCyclesTheFirstFour()
    {
        // The fifth point is never a destination. The enemy cycles the first four in order,
        // switching 0.7 to 1.2 units from each.
        var points = Wp.Append(V(50, 0, 50)).ToArray();
        var enemy = Host.Make<EnemyAI>("Enemy", e =>
        {
            e.transform.position = V(10, 0, 10);
            e.target = points.Select(At).ToArray();
            e.gameObject.AddComponent<NavMeshAgent>().speed = 10;
        });
        Host.Frame();
        int k = Array.FindIndex(points, p => Vector3.Distance(p, Ag(enemy).destination) < 0.01f);
        Assert.InRange(k, 0, 3);
        for (int i = 1; i <= 4; i++)
        {
            var from = Ag(enemy).destination;
            Host.Run(5f, () => Vector3.Distance(from, Ag(enemy).destination) > 0.01f);
            Near(points[(k + i) % 4], Ag(enemy).destination);
            Assert.InRange(Vector3.Distance(from, enemy.transform.position), 0.7f, 1.2f);
        }
    }

    [Fact]
    public void WheelTurnsAboutItsXAxis()
    {
        var wheel = Host.Make<SWSWheelRotation>("Wheel");
        Host.Frame();
        // After one frame, up has turned about 10 degrees about x.
        Near(V(0, 0.985f, 0.174f), wheel.transform.up);
    }

    static CameraFacing Sign(Action<CameraFacing> set = null)
    {
        // Turned 90 degrees, the camera looks along +x.
        Host.Make<Camera>("Camera", tag: "MainCamera").transform.Rotate(0, 90, 0);
        var sign = Host.Make<CameraFacing>("Sign", set);
        Host.Frame();
        return sign;
    }

    [Fact]
    public void BillboardFacesTheCamera()
    {
        var sign = Sign();
        // The sign faces against the camera's forward and stays upright. It follows when the
        // camera turns to -z.
        Near(V(-1, 0, 0), sign.transform.rotation * Vector3.forward);
        Near(Vector3.up, sign.transform.up);
        Camera.main.transform.Rotate(0, 90, 0);
        Host.Frame();
        Near(V(0, 0, 1), sign.transform.rotation * Vector3.forward);
    }

    [Fact]
    public void ReversedBillboardUsesItsAxis()
    {
        var sign = Sign(s => (s.reverseFace, s.axis) = (true, CameraFacing.Axis.right));
        // Reversed, forward matches the camera's (+x) and up takes the camera's right, -z.
        Near(V(1, 0, 0), sign.transform.rotation * Vector3.forward);
        Near(V(0, 0, -1), sign.transform.up);
    }

    [Fact]
    public void ArrowMovesDownForOneSecond()
    {
        // The arrow falls one unit per second and stops after a second, at y 4.
        var arrow = Host.Make<ArrowPointing>("Arrow", a => a.transform.position = V(0, 5, 0));
        Host.Run(0.5f);
        Near(V(0, 4.5f, 0), arrow.transform.position);
        Host.Run(2f);
        Assert.Equal(4f, arrow.transform.position.y, 1);
    }

    [Fact]
    public void RootMotionMovesAlongZ()
    {
        // Running 4 for 0.5 s moves it 2 along z only.
        var dino = Host.Make<RootMotionScript>("Dino", r =>
        {
            r.transform.position = V(1, 2, 3);
            r.gameObject.AddComponent<Animator>().SetFloat("Running", 4f);
        });
        Host.Run(0.5f);
        Near(V(1, 2, 5), dino.transform.position);
    }

    [Fact]
    public void PlayerTakesTheSpawnPoint()
    {
        var spawn = At(V(3, 1, 7));
        spawn.transform.Rotate(0, 90, 0);
        var players = Host.Empties("Player", 2);
        // Both spawn scripts copy the spawn point's position and rotation to their player.
        Host.Make<LevelSelection>("Level", l => (l.p_SpawnPoint, l.player) = (spawn.transform, players[0].transform));
        Host.Make<LevelManagers>("Level", l => (l.playerSpwanPoint, l.player) = (spawn, players[1]));
        Host.Frame();
        foreach (var p in players)
        {
            Near(spawn.transform.position, p.transform.position);
            Assert.Equal(spawn.transform.rotation, p.transform.rotation);
        }
    }

    [Fact]
    public void PromosOpenLinksAndRotateImages()
    {
        Host.Make<NewGamePromo1>("Promo1", p => p.str = "x.test/a")._OnPromo();
        Assert.Equal("x.test/a", Application.openedURL);
        var images = Host.Empties("Image", 3);
        var promo = Host.Make<NewScriptPromo2>("Promo2", p => p.obj = images);
        var shown = "";
        // All three images show until 5 s. After that they show one at a time, changing every 4 s.
        foreach (var t in new[] { 4.9f, 0.2f, 4f, 4f, 4f })
        {
            Host.Run(t);
            shown += string.Concat(images.Select(o => o.activeSelf ? 1 : 0)) + " ";
        }
        Assert.Equal("111 100 010 001 100 ", shown);
        promo.OnClick1();
        Assert.Contains("commando", Application.openedURL);
        promo.OnClick2();
        Assert.Contains("lifeguard", Application.openedURL);
        promo.OnClick3();
        Assert.Contains("police.horse", Application.openedURL);
    }

    [Fact]
    public void EnemyContactTakesAHundred()
    {
        // Traffic leaves 100. Enemy takes all 100, and a repeat stays at 0.
        var player = Host.Make<PHealth>("Player", tag: "Player");
        Hit(player, "Traffic");
        Assert.Equal(100, player.maxHealth);
        Hit(player, "Enemy");
        Assert.Equal(0, player.maxHealth);
        Hit(player, "Enemy");
        Assert.Equal(0, player.maxHealth);
    }
}
