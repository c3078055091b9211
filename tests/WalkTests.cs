// Walking and chasing pages.
using System.Linq;
using UnityEngine;
using Xunit;

public class WalkTests
{
    /// <summary>
    /// Places a box at position and attaches the named animation clips to it.
    /// </summary>
    static GameObject Actor(string name, Vector3 position, params string[] clips)
    {
        GameObject go = Scene.Box(name, position);
        Scene.Clips(go, clips);
        return go;
    }

    [Fact]
    public void TreeTapSendsWalkerThroughWaypointsUntilChaseEnds()
    {
        Scene.New();
        var p1 = new GameObject("Manager").AddComponent<Player1>();
        p1.T_Tree = Actor("word_tree_p1", new Vector3(0, 3, 0), "Take 001").transform;
        p1.T_Boy = Actor("ch_hero", new Vector3(0, -3, 0), "Chase", "idel2", "Standby").transform;
        p1.net_standby = new GameObject("net_standby");
        p1.net_cath = new GameObject("net_catch butterflies");
        GameObject walker = Scene.Box("pos_p1", Vector3.zero);
        p1.T_Player = walker.transform;
        var mover = walker.AddComponent<move>();
        // Five triggers at x = 3, 6, 9, 12 and 15 share the name set in T_Point_Name, and over_Num
        // of 5 matches their count.
        mover.T_Point = Enumerable.Range(1, 5).Select(i => Scene.Trigger("T_Point", new Vector3(3 * i, 0, 0)).transform).ToArray();
        mover.T_Point_Name = "T_Point";
        mover.over_Num = 5;
        mover.Manger_object = p1.gameObject;
        Host.Frame();
        // Before any tap the boy idles with idel2.
        Assert.True(p1.T_Boy.animation.IsPlaying("idel2"));
        Scene.Tap(p1.T_Tree.gameObject);
        Assert.True(p1.T_Tree.animation.IsPlaying("Take 001"));
        Assert.True(mover.b_Move);
        // Tapping the tree must turn the boy to yaw 180, start Chase, and swap the standby net for
        // the catching net.
        Assert.Equal(180, p1.T_Boy.eulerAngles.y, 3);
        Assert.True(p1.T_Boy.animation.IsPlaying("Chase") && p1.net_cath.activeSelf && !p1.net_standby.activeSelf);
        Scene.Run(0.5f);
        // After half a second the walker must be past its first point and bf must be set.
        Assert.True(mover.i_Num > 1 && p1.bf);
        Scene.Run(0.5f);
        Assert.False(p1.bf);
        // After one second the walk must be over: bf and b_Move false, both rotations reset to
        // identity, and the nets swapped back.
        Assert.False(mover.b_Move);
        Assert.True(walker.transform.rotation == Quaternion.identity && p1.T_Boy.rotation == Quaternion.identity);
        Assert.True(p1.net_standby.activeSelf && !p1.net_cath.activeSelf);
        // Being past x = 14 means the walker reached the last trigger at x = 15.
        Assert.True(walker.transform.position.x > 14);
    }

    [Fact]
    public void TreeTapEasesPlayerToPos1ThenNextTapToPos2()
    {
        Scene.New();
        var mouse = new GameObject("Mouse").AddComponent<Mouse>();
        GameObject tree = Actor("word_tree", new Vector3(0, 3, 0), "Take 001");
        mouse.tree = tree.animation;
        mouse.player = Actor("player", new Vector3(-4, -2, 5), "Run", "Standby");
        mouse.pos1 = new GameObject("pos1");
        mouse.pos1.transform.position = new Vector3(4, -2, 5);
        mouse.pos2 = new GameObject("pos2");
        mouse.pos2.transform.position = new Vector3(4, 2, 5);
        Host.Frame();
        Scene.Tap(tree);
        Assert.True(tree.animation.isPlaying && mouse.player.animation.IsPlaying("Run"));
        Scene.Run(1);
        Vector3 p = mouse.player.transform.position;
        // pos1 is at z = 5, yet the player is expected at z = 0 and close to pos1 in x.
        Assert.True(p.x > 3.5f && p.z == 0);
        Assert.True(mouse.player.animation.IsPlaying("Standby"));
        Host.Frame();
        // The Mouse object itself must stay unrotated.
        Assert.True(mouse.transform.rotation == Quaternion.identity);
        Scene.Tap(tree);
        Scene.Run(1);
        // A second tree tap must send the player on to pos2 at y = 2.
        Assert.True(mouse.player.transform.position.y > 1.5f);
    }

    [Fact]
    public void HoldingChasesButterflyAndReleaseFreesThem()
    {
        Scene.New();
        GameObject ground = Scene.Box("ground", new Vector3(0, -1, 0));
        // A 40×1×40 ground centred at y = −1 has its top at y = −0.5, which is where the pointer
        // below lands.
        ground.transform.localScale = new Vector3(40, 1, 40);
        GameObject boy = Actor("Boy", new Vector3(0, 0, -5), "Chase", "Standby");
        var player = boy.AddComponent<Player>();
        player.T_Boy = boy.transform;
        player.T_NetChase = new GameObject("chase").transform;
        player.T_NetStandby = new GameObject("standby").transform;
        player.T_Point = new GameObject("T_Point").transform;
        player.f_Speed = 1;
        Butterfly[] flies = Enumerable.Range(0, 2).Select(i => new GameObject("bf" + i).AddComponent<Butterfly>()).ToArray();
        // The butterflies start at x = −5 and x = 5, 10 units ahead along z.
        foreach (Butterfly b in flies) { b.T_Point = player.T_Point; b.transform.position = new Vector3(b.name == "bf0" ? -5 : 5, 0, 10); }
        player.T_Butterflys = flies.Select(b => b.transform).ToArray();
        Host.Frame();
        Scene.Point(new Vector3(2, -0.5f, 0));
        Scene.Hold(true);
        Host.Frame();
        Host.Frame();
        // b_Hit is read through the type, so it is static and shared by every Player instance.
        Assert.True(Player.b_Hit);
        // The chase point must move to within 0.6 of the spot under the pointer.
        Scene.Near(new Vector3(2, -0.5f, 0), player.T_Point.position, 0.6f);
        Assert.True(boy.animation.IsPlaying("Chase") && player.T_NetChase.gameObject.activeSelf && !player.T_NetStandby.gameObject.activeSelf);
        foreach (Butterfly b in flies)
        {
            Assert.Equal(50, b.f_Speed);
            // y is dropped from the direction so that only the horizontal heading is compared with
            // each butterfly's forward vector; every butterfly must also be running at speed 50
            // while the button is held.
            Vector3 to = player.T_Point.position - b.transform.position;
            to.y = 0;
            Assert.True(Vector3.Dot(b.transform.forward, to.normalized) > 0.99f);
        }
        Scene.Hold(false);
        Host.Frame();
        Assert.False(Player.b_Hit);
        // After release each speed must fall into 10–15, and the boy must return to Standby.
        Assert.All(flies, b => Assert.InRange(b.f_Speed, 10, 15));
        Assert.True(boy.animation.IsPlaying("Standby") && player.T_NetStandby.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("DarkCircle01_Loop_p9", 180)]
    [InlineData("RedFlareFX_Loop_p9", 90)]
    [InlineData("RocketFire01_p9", 270)]
    public void EffectTapTurnsAndEasesPlayerThenStandby(string effect, float angle)
    {
        Scene.New();
        var f = new GameObject("follow").AddComponent<follow>();
        f.player = Actor("ch_hero_p9", new Vector3(0, -3, 0), "Chase", "Standby");
        f.net1 = new GameObject("net1");
        f.net2 = new GameObject("net2");
        GameObject target = Scene.Box(effect, new Vector3(3, 2, 0));
        Host.Frame();
        Scene.Tap(target);
        // The yaw the player turns to depends only on which effect name is tapped: 180, 90 or 270.
        Assert.Equal(angle, f.player.transform.eulerAngles.y, 2);
        Assert.True(f.player.animation.IsPlaying("Chase") && f.net2.activeSelf && !f.net1.activeSelf);
        Scene.Run(1.5f);
        // Within 1.5 seconds the player must come within 5 units of the target, then stand by with
        // the nets swapped back and yaw returned to 0.
        Assert.True(Vector3.Distance(f.player.transform.position, target.transform.position) < 5);
        Assert.True(f.player.animation.IsPlaying("Standby") && f.net1.activeSelf && !f.net2.activeSelf);
        Assert.Equal(0, f.player.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void HouseTapShakesCameraRunsPeopleAndClosesDoorThenReleasesButterfly()
    {
        Scene.New();
        GameObject group = Scene.Box("people", new Vector3(0, -3, 0));
        var p11 = group.AddComponent<Player11>();
        p11.f_Speed = 5;
        p11.T_Camera = new GameObject("CameraRig").transform;
        // The Snake on the camera rig starts disabled; the test reads only the rig's position.
        p11.T_Camera.gameObject.AddComponent<Snake>().enabled = false;
        // Three points at x = 2, 4 and 6 on the group's line, y = −3.
        p11.T_Point = Enumerable.Range(1, 3).Select(i => Scene.Trigger("Point", new Vector3(2 * i, -3, 0)).transform).ToArray();
        p11.T_OutPoint = new Transform[0];
        p11.T_People = new[] { Actor("dad", Vector3.up * 9, "Run"), Actor("son", Vector3.up * 12, "run") }.Select(g => g.transform).ToArray();
        p11.T_PeopleParent = new Transform[0];
        p11.T_House = Actor("house", new Vector3(0, 2, 0), "CloseDoor").transform;
        p11.butterfly = new GameObject("butterfly");
        var fly = p11.butterfly.AddComponent<move>();
        Host.Frame();
        Assert.False(p11.butterfly.activeSelf);
        Scene.Tap(p11.T_House.gameObject);
        Scene.Run(0.5f);
        // Half a second after the tap the camera must have left the origin and both people must be
        // running.
        Assert.NotEqual(Vector3.zero, p11.T_Camera.position);
        Assert.True(p11.T_People[0].animation.IsPlaying("Run") && p11.T_People[1].animation.IsPlaying("run"));
        Scene.Run(3.6f);
        // At 4.1 seconds the camera must be back at the origin and the group must stand between x
        // = 4.5 and 5.5.
        Scene.Near(Vector3.zero, p11.T_Camera.position);
        Assert.InRange(group.transform.position.x, 4.5f, 5.5f);
        Scene.Run(2.8f);
        // At 6.9 seconds the house must be closing its door with b_Shake set.
        Assert.True(p11.T_House.animation.IsPlaying("CloseDoor"));
        Assert.True(p11.b_Shake);
        Scene.Tap(p11.T_House.gameObject);
        // Another house tap must show the butterfly and set its move script moving.
        Assert.True(p11.butterfly.activeSelf && fly.b_Move);
    }

    [Fact]
    public void SnakeSegmentsTrailTheirHead()
    {
        Scene.New();
        var snake = new GameObject("Snake").AddComponent<Snake>();
        snake.head = new GameObject("head").transform;
        // The segments start one unit apart, trailing the head along the negative x axis.
        snake.segments = Enumerable.Range(1, 3).Select(i => { var t = new GameObject("s" + i).transform; t.position = new Vector3(-i, 0, 0); return t; }).ToList();
        snake.segmentSpacing = 1;
        Host.Frame();
        // Moves the head 0.2 units per frame for 25 frames, to x = 5.
        for (int i = 1; i <= 25; i++) { snake.head.position = new Vector3(i * 0.2f, 0, 0); Host.Frame(); }
        float[] x = snake.segments.Select(t => t.position.x).ToArray();
        // The segments must stay in order behind the head and between x = 1 and 5, with the first
        // two held 1 unit apart.
        Assert.True(5 > x[0] && x[0] > x[1] && x[1] > x[2] && x[2] > 1, string.Join(",", x));
        Assert.Equal(1, x[0] - x[1], 2);
        snake.head.position = new Vector3(6.5f, 0, 0);
        Host.Frame();
        // When the head jumps ahead along +x, the first segment must turn to yaw 90.
        Assert.Equal(90, snake.segments[0].eulerAngles.y, 1);
    }

    [Fact]
    public void TreeTapSendsButterfliesToEndAndBackThenHides()
    {
        Scene.New();
        var play = new GameObject("scr").AddComponent<Play14>();
        GameObject tree = Actor("single_tree_P14", new Vector3(0, 0, 5), "grow");
        GameObject end = new GameObject("End_object");
        end.transform.position = new Vector3(20, 0, 5);
        play.G_Butterfly = Enumerable.Range(0, 2).Select(i => new GameObject("butterfly_P14")).ToArray();
        // Each butterfly gets a case1 that points at the end object, and each starts hidden.
        foreach (GameObject b in play.G_Butterfly) { b.AddComponent<case1>().End_object = end; b.SetActive(false); }
        Host.Frame();
        Scene.Tap(tree);
        Assert.True(tree.animation.isPlaying);
        foreach (GameObject b in play.G_Butterfly)
        {
            Assert.True(b.activeSelf);
            // A tree tap must show each butterfly and set its start object to the tree.
            Assert.Same(tree, b.GetComponent<case1>().Start_object);
        }
        float nearest = 99;
        // Runs until every butterfly has hidden, or for at most 180 frames.
        for (int i = 0; i < 180 && play.G_Butterfly.Any(b => b.activeSelf); i++)
        {
            Host.Frame();
            nearest = Mathf.Min(nearest, Vector3.Distance(play.G_Butterfly[0].transform.position, end.transform.position));
        }
        Assert.True(nearest < 3);
        Assert.All(play.G_Butterfly, b => Assert.False(b.activeSelf));
        // The first butterfly must come within 3 units of the end at x = 20, then hide within 3
        // units of the tree.
        Assert.True(Vector3.Distance(play.G_Butterfly[0].transform.position, tree.transform.position) < 3);
    }

    [Theory]
    [InlineData(typeof(move17))]
    [InlineData(typeof(move17_2))]
    [InlineData(typeof(move18))]
    public void TerrainClickWalksPlayerAndStartsChaseUntilTrage(System.Type chaser)
    {
        Scene.New();
        GameObject ground = Scene.Box("Terrain", new Vector3(0, -2, 0));
        ground.tag = "Terrain";
        // The ground is centred at y = −2 with unit height, so its top is at y = −1.5, the point
        // clicked below.
        ground.transform.localScale = new Vector3(40, 1, 40);
        var click = new GameObject("mouse_move").AddComponent<mouse_move>();
        click.player = Scene.Box("player", new Vector3(-5, 3, -5)).transform;
        GameObject leader = Scene.Box("leader", new Vector3(-5, 0, 0));
        // dynamic lets one test body drive all three chaser types through the same member names.
        dynamic chase = leader.AddComponent(chaser);
        click.hiddenObj = leader;
        GameObject trage = Scene.Trigger("trage", new Vector3(5, 0, 0));
        chase.trage = trage.transform;
        chase.BoyTrage = trage.transform;
        chase.speed = 20f;
        chase.bf = false;
        chase.TreeGameObject = new GameObject("tree");
        chase.ButterflyGameObject = new GameObject("butterfly");
        new GameObject("butterfly_low").transform.parent = chase.ButterflyGameObject.transform;
        chase.Boy = new GameObject("Boy");
        chase.BoyAnimation = Scene.Controller("BoyAnimation").gameObject;
        chase.net1 = new GameObject("net1");
        chase.net2 = new GameObject("net2");
        chase.Particle = new GameObject("Particle");
        Host.Frame();
        Scene.Point(new Vector3(0, -1.5f, 0));
        Scene.Hold(true);
        Host.Frame();
        Scene.Hold(false);
        // One click must start the chase: bf set, catching net shown, tree hidden and the boy
        // animation playing act.
        Assert.True(chase.bf);
        Assert.True(chase.net2.activeSelf && !chase.TreeGameObject.activeSelf);
        Assert.True(chase.BoyAnimation.animation.IsPlaying("act"));
        // Runs frames until bf clears, for at most 180.
        for (int i = 0; i < 180 && chase.bf; i++) Host.Frame();
        Assert.True(chase.Particle.activeSelf && chase.net1.activeSelf && !chase.net2.activeSelf);
        Scene.Run(1.1f);
        // 1.1 seconds after the chase ends, the player must be near (0, 3, −0.1), the tree shown
        // again, and the butterfly and particle hidden.
        Scene.Near(new Vector3(0, 3, -0.1f), click.player.position, 0.2f);
        Assert.True(chase.TreeGameObject.activeSelf && !chase.ButterflyGameObject.activeSelf && !chase.Particle.activeSelf);
    }

    [Fact]
    public void HoveringButterfliesStayNearTheirPoints()
    {
        Scene.New();
        var h173 = new GameObject("b173").AddComponent<move173>();
        h173.trage = new GameObject("trage").transform;
        h173.trage.position = new Vector3(0, 0, 10);
        var h183 = new GameObject("b183").AddComponent<move183>();
        h183.po1 = new GameObject("po1");
        h183.po2 = new GameObject("po2");
        h183.po1.transform.position = new Vector3(3, 0, 0);
        Scene.Run(3);
        // After three seconds the move173 object must be off the origin but within 5 units of it,
        // and facing its trage.
        Assert.InRange(h173.transform.position.magnitude, 0.001f, 5f);
        Assert.True(Vector3.Dot(h173.transform.forward, (h173.trage.position - h173.transform.position).normalized) > 0.999f);
        // The move183 object must stay within 2.5 units of po1.
        Assert.True(Vector3.Distance(h183.transform.position, h183.po1.transform.position) < 2.5f);
    }

    [Fact]
    public void BoyTapPlaysBoyAndNet()
    {
        Scene.New();
        GameObject boy = Actor("Boy_P19", Vector3.zero, "wave");
        var p = boy.AddComponent<player18>();
        p.T_Net = Actor("item_net_low_P19", Vector3.right * 30, "swing").transform;
        Host.Frame();
        Scene.Tap(p.T_Net.gameObject);
        // Tapping the net alone must leave the boy still.
        Assert.False(boy.animation.isPlaying);
        Scene.Tap(boy);
        Assert.True(boy.animation.isPlaying && p.T_Net.animation.isPlaying);
    }

    [Fact]
    public void HouseTapWalksFamilyAndRestartPutsThemBack()
    {
        Scene.New();
        var manager = new GameObject("manager").AddComponent<objectmove25>();
        manager.home = Actor("house_P25", new Vector3(0, 4, 0), "Take 001", "Take 002");
        Transform[] points = { Scene.Trigger("point", new Vector3(3, -2, 0)).transform, Scene.Trigger("point", new Vector3(12, -2, 0)).transform };
        // Stretching both points to 10 units tall lets the actors placed at y = −1 to −4 meet
        // them.
        foreach (Transform t in points) t.localScale = new Vector3(1, 10, 1);
        GameObject[] family = new[] { "ch_mom_P25", "ch_son_P25", "ch_heropos_P25", "ch_daughter_P25" }
            .Select((n, i) => Actor(n, new Vector3(0, -i - 1, 0), "Run", "run", "idel")).ToArray();
        foreach (GameObject g in family)
        {
            var walker = g.AddComponent<move_sence25>();
            walker.AM_player = g;
            walker.T_Point = points;
            walker.T_Point_Name = "point";
            walker.over_Num = 2;
            walker.Manger_object = manager.gameObject;
        }
        manager.mon = family[0]; manager.son = family[1]; manager.hero = family[2]; manager.daughter = family[3];
        Host.Frame();
        // Everyone idles before the tap.
        Assert.True(family[0].animation.IsPlaying("idel"));
        Scene.Tap(manager.home);
        Assert.True(manager.home.animation.IsPlaying("Take 001"));
        Scene.Run(0.25f);
        // After a quarter second the hero must be running with Run and the mother with run.
        Assert.True(family[2].animation.IsPlaying("Run") && family[0].animation.IsPlaying("run"));
        Scene.Run(1);
        // After 1.25 seconds all four must idle past x = 10, at the second point.
        Assert.All(family, g => Assert.True(g.animation.IsPlaying("idel") && g.transform.position.x > 10));
        // The restart label must not be drawn yet.
        Assert.DoesNotContain("重新開始", Host.Gui);
        Scene.Run(4);
        // After four more seconds, the GUI button at (40, 60) must put everyone back at x = 0,
        // play Take 002 and stop every walker.
        Scene.ClickGui(40, 60);
        Assert.All(family, g => Assert.Equal(0, g.transform.position.x, 3));
        Assert.True(manager.home.animation.IsPlaying("Take 002"));
        Assert.All(family, g => Assert.False(g.GetComponent<move_sence25>().b_Move));
    }

    [Fact]
    public void ChasesItsTargetsInALoop()
    {
        Scene.New();
        var ai = new GameObject("AI").AddComponent<AI_Scene27>();
        ai.target_Array = new[] { new GameObject("a").transform, new GameObject("b").transform };
        ai.target_Array[0].position = new Vector3(0, 0, 5);
        ai.target_Array[1].position = new Vector3(5, 0, 5);
        ai.moveSpeed = 10;
        ai.maxDistance = 0.45f;
        // Records target_nm only when it changes, starting from 0.
        var seen = new System.Collections.Generic.List<int> { 0 };
        for (int i = 0; i < 300; i++)
        {
            Host.Frame();
            if (seen.Last() != ai.target_nm) seen.Add(ai.target_nm);
        }
        Assert.True(seen.Count > 4);
        // Over 300 frames the target must change more than three times, and the first four values
        // seen must be 0, 1, 0, 1.
        Assert.Equal(new[] { 0, 1, 0, 1 }, seen.Take(4));
    }

    [Theory]
    [InlineData(typeof(mouse_move2))]
    [InlineData(typeof(mouse_move3))]
    public void BoyWalksToTreeAndButterfliesMoveToTheOther(System.Type type)
    {
        Scene.New();
        // dynamic lets one test body drive both manager types through the same member names.
        dynamic mm = new GameObject("manager").AddComponent(type);
        System.Func<string, float, GameObject> at = (n, x) => { var g = new GameObject(n); g.transform.position = new Vector3(x, 0, 0); return g; };
        // Trees stand at x = 30 and x = −30, with butterfly points at the same places.
        mm.po1 = at("po1", 30); mm.po2 = at("po2", -30); mm.bf_po1 = at("bf_po1", 30); mm.bf_po2 = at("bf_po2", -30);
        mm.Boy = at("Boy", 0);
        mm.butterfly = at("butterfly", 30);
        mm.ButterflyGameObject = mm.butterfly;
        new GameObject("butterfly_low").transform.parent = mm.butterfly.transform;
        mm.BoyAnimation = Scene.Controller("BoyAnimation").gameObject;
        mm.net1 = new GameObject("net1"); mm.net2 = new GameObject("net2");
        mm.p1_tree = new GameObject("p1_tree"); mm.p2_tree = new GameObject("p2_tree");
        mm.Particle1 = new GameObject("Particle1"); mm.Particle2 = new GameObject("Particle2");
        mm.moveSpeed = 60;
        // One frame of 1/120 s at moveSpeed 60 moves the boy 60 / 120 = 0.5 units toward po1.
        Host.Frame(1 / 120f);
        Assert.Equal(0.5f, ((GameObject)mm.Boy).transform.position.x, 3);
        for (int i = 0; i < 16; i++) Host.Frame();
        // After sixteen more frames Particle1 and p1_tree must be shown.
        Assert.True(mm.Particle1.activeSelf && mm.p1_tree.activeSelf);
        Scene.Run(0.2f);
        Assert.False(mm.p1_tree.activeSelf);
        // 0.2 seconds later the tree must be hidden and the net and butterfly shown.
        Assert.True(mm.net1.activeSelf && mm.butterfly.activeSelf);
        Scene.Run(1);
        // One second after that, p2_tree must be shown and the butterfly hidden.
        Assert.True(mm.p2_tree.activeSelf && !mm.butterfly.activeSelf);
        Scene.Run(1.1f);
        // Frames alternate between 1/90 s and 1/30 s, and after each one neither particle may be
        // showing, whatever the frame length.
        for (int i = 0; i < 90; i++, Assert.False(mm.Particle1.activeSelf || mm.Particle2.activeSelf)) Host.Frame(i % 2 == 0 ? 1 / 90f : 1 / 30f);
        Scene.Click(10, 10);
        Scene.Run(1.2f);
        // A click must send the boy to po2 at x = −30, and p2_tree must then be hidden.
        Assert.Equal(-30, ((GameObject)mm.Boy).transform.position.x, 3);
        Assert.False(mm.p2_tree.activeSelf);
    }
}
