// Flocks, animation controllers and the small motions.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the motion components (flocking, animation controllers, random flight, tint pulsing and
/// the small movers) by advancing Host frames and reading transforms, velocities, playing clips and
/// logs. Scene.Run advances time in steps of 1/60 s until the given time is covered, so every
/// expected distance and angle below is traced from that step. Scene.New seeds Random with 1, so
/// tests that depend on random choices repeat the same outcome. Fields are set before the first
/// frame so each component's start-up code sees them.
/// </summary>
public class MotionTests
{
    [Fact]
    public void FlockMembersKeepSpeedBoundsAndHeadForTarget()
    {
        Scene.New();
        var member = Host.Prefab(new GameObject("butterfly", typeof(Rigidbody), typeof(BoidFlocking)));
        member.rigidbody.useGravity = false;
        var flock = new GameObject("BoidController").AddComponent<BoidController>();
        flock.prefab = member.GetComponent<BoidFlocking>();
        // Five members are bounded between speeds 2 and 5, and the target sits 20 units along the
        // controller's local x.
        flock.flockSize = 5;
        flock.minVelocity = 2;
        flock.maxVelocity = 5;
        flock.target = new GameObject("BoidTarget").transform;
        flock.target.parent = flock.transform;
        flock.target.localPosition = new Vector3(20, 0, 0);
        var watcher = new GameObject("watcher").AddComponent<BoidWatcher>();
        watcher.boidController = flock;
        watcher.transform.position = new Vector3(0, 0, -5);
        Host.Frame();
        // The two frames let the controller spawn its members as children before they are counted.
        Host.Frame();
        Rigidbody[] members = flock.GetComponentsInChildren<Rigidbody>();
        Assert.Equal(5, members.Length);
        Scene.Run(3);
        // The bounds 2 and 5 are widened by 0.001 to allow for floating-point rounding.
        Assert.All(members, m => Assert.InRange(m.velocity.magnitude, 1.999f, 5.001f));
        Vector3 mean = members.Aggregate(Vector3.zero, (a, m) => a + m.transform.localPosition) / 5;
        // flockCenter is in the controller's local space and must equal the mean local position of
        // the five members.
        Scene.Near(mean, flock.flockCenter);
        Assert.True(flock.flockCenter.x > 5);
        Assert.InRange(flock.flockVelocity.magnitude, 0.1f, 5.001f);
        // flockCenter is converted to world space by adding the controller's position, and the
        // watcher at (0, 0, -5) must face that point within a dot product of 0.99.
        Vector3 toCenter = (flock.flockCenter + flock.transform.position - watcher.transform.position).normalized;
        Assert.True(Vector3.Dot(watcher.transform.forward, toCenter) > 0.99f);
    }

    [Fact]
    public void StatusCrossFadesClipThenBackToFirst()
    {
        Scene.New();
        Animation_Controller ac = Scene.Controller("hero");
        Host.Frame();
        Assert.True(ac.animation.IsPlaying("idle"));
        // Status(0) must leave Animations_Num at 0.
        ac.Status(0);
        Assert.Equal(0, ac.Animations_Num);
        // Status(3) is expected to bring up "shot", the third clip.
        ac.Status(3);
        Host.Frame();
        Assert.True(ac.animation.IsPlaying("shot") && !ac.animation.IsPlaying("idle"));
        // The clips last 1 s, so after 1.1 s the controller reports 0 and falls back to "idle" on
        // the next frame.
        Scene.Run(1.1f);
        Assert.Equal(0, ac.Animations_Num);
        Host.Frame();
        Assert.True(ac.animation.IsPlaying("idle"));
    }

    [Fact]
    public void ButterflyPlaysRandomClipAtRandomSpeedAfterWait()
    {
        Scene.New();
        var go = new GameObject("butterfly");
        Scene.Clips(go, "fly", "a", "b", "c");
        var bac = go.AddComponent<ButterflyAnimationController>();
        bac.Animations = new[] { "fly", "a", "b", "c" };
        // The wait is drawn between 0.5 and 1 s, so nothing can play at 0.45 s and one clip must
        // be playing by 1.05 s.
        bac.f_MinWaitTime = 0.5f;
        bac.f_MaxWaitTime = 1;
        Scene.Run(0.45f);
        Assert.False(go.animation.isPlaying);
        Scene.Run(0.6f);
        string playing = bac.Animations.Single(n => go.animation.IsPlaying(n));
        // The clip speed is drawn between 0.1 and 1.5 and must equal AnimationSpeed.
        Assert.InRange(go.animation[playing].speed, 0.1f, 1.5f);
        Assert.Equal(bac.AnimationSpeed, go.animation[playing].speed);
        float speed = bac.AnimationSpeed;
        // While the clip plays, for at most 1200 frames (20 s), AnimationSpeed must not be
        // redrawn.
        for (int i = 0; i < 1200 && go.animation.isPlaying; i++, Host.Frame()) Assert.Equal(speed, bac.AnimationSpeed);
        Host.Frame();
        Assert.Equal(0, bac.Animations_Num);
        var played = new System.Collections.Generic.HashSet<string>();
        // Over the next 900 frames (15 s), with seed 1, the last clip "c" must come up at least
        // once.
        for (int i = 0; i < 900; i++, Host.Frame()) played.UnionWith(bac.Animations.Where(n => go.animation.IsPlaying(n)));
        Assert.Contains("c", played);
    }

    [Fact]
    public void WandersInsideBoxAndTurnsRoundOnceOnEachExit()
    {
        Scene.New();
        var fly = new GameObject("butterfly_P6").AddComponent<ButterflyRandomFly>();
        // The box spans -5 to 5 on x and y, and the speed is fixed at 2.
        fly.f_XRange1 = fly.f_YRange1 = 5;
        fly.f_XRange2 = fly.f_YRange2 = -5;
        fly.f_MinSpeed = fly.f_MaxSpeed = 2;
        Host.Frame();
        Vector3 before = fly.transform.position;
        Host.Frame();
        // One 1/60 s frame at speed 2 covers 2/60, about 0.033; the upper bound of 3/60 leaves
        // slack.
        Assert.InRange(Vector3.Distance(before, fly.transform.position), 2 / 60f - 1e-5f, 3 / 60f);
        fly.transform.position = new Vector3(6, 0, 0);
        float heading = fly.transform.eulerAngles.y;
        Host.Log.Clear();
        Host.Frame();
        // Leaving the box at x 6 turns the heading by 180, wrapped into 0 to 360.
        Assert.Equal(Mathf.Repeat(heading + 180, 360), fly.transform.eulerAngles.y, 2);
        Host.Frame();
        // A second frame still outside must not turn it again, and "Q" is logged once per exit.
        Assert.Equal(Mathf.Repeat(heading + 180, 360), fly.transform.eulerAngles.y, 2);
        Assert.Single(Host.Log, "Q");
        fly.transform.position = Vector3.zero;
        Host.Frame();
        fly.transform.position = new Vector3(6, 0, 0);
        Host.Frame();
        // Returning inside and leaving again turns it a second time, which restores the original
        // heading and logs a second "Q".
        Assert.Equal(heading, fly.transform.eulerAngles.y, 2);
        Assert.Equal(2, Host.Log.Count(l => l == "Q"));
        float turned = fly.transform.eulerAngles.y;
        Scene.Run(5.1f);
        // Over 5.1 s inside the box, the heading must change on its own.
        Assert.NotEqual(turned, fly.transform.eulerAngles.y);
    }

    [Fact]
    public void TintPulsesAlongLoopingCurveKeepingAlpha()
    {
        Scene.New();
        var glow = new GameObject("glow", typeof(MeshRenderer));
        glow.renderer.sharedMaterial = new Material((Shader)null);
        glow.renderer.sharedMaterial.SetColor("_TintColor", new Color(0.8f, 0.6f, 0.4f, 0.5f));
        var shine = glow.AddComponent<ShineCtrl>();
        // The curve is linear from 0 to 1 over one second with slope 1.
        shine.curve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        Scene.Run(0.5f);
        Color c = glow.renderer.material.GetColor("_TintColor");
        // At 0.5 s the tint is scaled by 0.5: red 0.8 gives 0.4, blue 0.4 gives 0.2, and alpha
        // stays at 0.5.
        Assert.Equal(0.4f, c.r, 3);
        Assert.Equal(0.2f, c.b, 3);
        Assert.Equal(0.5f, c.a);
        Scene.Run(0.75f);
        // At 1.25 s the looping curve reads 0.25, so red is about 0.8 times 0.25, which is 0.2.
        Assert.InRange(glow.renderer.material.GetColor("_TintColor").r, 0.18f, 0.22f);
    }

    [Fact]
    public void BobEaseFaceTouchAndLoopGizmo()
    {
        Scene.New();
        var bob = new GameObject("s").AddComponent<s>();
        var ease = new GameObject("updown").AddComponent<updown>();
        ease.targetA = new GameObject("A");
        ease.targetB = new GameObject("B");
        ease.targetB.transform.position = new Vector3(0, 4, 0);
        ease.speed = 1;
        var face = new GameObject("test").AddComponent<test>();
        face.ii = new GameObject("ii").transform;
        face.ii.position = new Vector3(3, 0, 3);
        var finger = new GameObject("touch").AddComponent<touch>();
        var loop = new GameObject("trage").AddComponent<trage>();
        loop.target_Array = new[] { ease.targetA.transform, ease.targetB.transform, face.ii };
        Host.Touches.Add(new Touch { position = new Vector2(512, 384), phase = TouchPhase.Began });
        Scene.Run(0.25f);
        // After 0.25 s, s has bobbed to y 0.5, and updown at speed 1 is about halfway to B at (0,
        // 4, 0).
        Assert.Equal(0.5f, bob.transform.position.y, 3);
        Scene.Near(new Vector3(0, 2, 0), ease.transform.position, 0.01f);
        // test turns to face ii at (3, 0, 3), which is a yaw of 45 degrees.
        Assert.Equal(45, face.transform.eulerAngles.y, 2);
        face.SendMessage("trageobj", ease.targetB.transform);
        // A Began touch alone must not move the touch object.
        Assert.Equal(Vector3.zero, finger.transform.position);
        Host.Touches[0] = new Touch { position = new Vector2(512, 384), deltaPosition = new Vector2(6, 4), phase = TouchPhase.Moved };
        Host.Lines.Clear();
        Scene.Run(0.25f);
        Scene.Near(new Vector3(0, 0, -5), finger.transform.position);
        Scene.Near(ease.targetB.transform.position, ease.transform.position, 0.01f);
        // After trageobj with B directly above, test pitches straight up, so x reads 270.
        Assert.Equal(270, face.transform.eulerAngles.x, 2);
        Host.Lines.Clear();
        Host.Frame();
        // trage draws gray lines from each target to the next and wraps round, so they end at B,
        // ii and then A at the origin.
        Assert.Equal(new[] { new Vector3(0, 4, 0), new Vector3(3, 0, 3), Vector3.zero }, Host.Lines.Where(l => l.color == Color.gray).Select(l => l.end));
    }

    [Fact]
    public void ShakePlaysMoveAndTapWalksPathTurningAtEachPoint()
    {
        Scene.New();
        var sh = new GameObject("shake").AddComponent<shake>();
        sh.player = Scene.Clips(new GameObject("player"), "move").transform;
        sh.a = new GameObject("a"); Scene.Clips(sh.a, "Chase");
        sh.b = new GameObject("b"); sh.c = new GameObject("c"); sh.d = new GameObject("d");
        foreach (GameObject g in new[] { sh.b, sh.c, sh.d }) Scene.Clips(g, "run");
        sh.butter = new GameObject("butter");
        sh.Movechar = new GameObject("Movechar");
        sh.tragePos = new[] { new Vector3(2, 0, 0), new Vector3(2, 0, 3) };
        sh.rAnge = new[] { 90, 180 };
        Host.Frame();
        // A sideways acceleration of 3 counts as a shake and starts "move" on the player.
        Host.Acceleration = new Vector3(3, 0, 0);
        Host.Frame();
        Assert.True(sh.player.animation.IsPlaying("move"));
        // A click starts "Chase" on a and "run" on the runners.
        Scene.Click(10, 10);
        Assert.True(sh.a.animation.IsPlaying("Chase") && sh.d.animation.IsPlaying("run"));
        Scene.Run(1.2f);
        Assert.InRange(sh.Movechar.transform.eulerAngles.y, 267, 270);
        Scene.Run(2);
        // After about 3.2 s Movechar stands at the last path point (2, 0, 3), facing near 180, and
        // tageNUM reads 1.
        Scene.Near(new Vector3(2, 0, 3), sh.Movechar.transform.position);
        Assert.InRange(sh.Movechar.transform.eulerAngles.y, 177, 180);
        Assert.Equal(1, sh.tageNUM);
    }

    [Fact]
    public void SwipesPlayClipsForwardAndBack()
    {
        Scene.New();
        var go = new GameObject("book");
        Scene.Clips(go, "1", "2", "3", "4");
        go.AddComponent<playanimation>();
        System.Action<float> swipe = dx =>
        {
            Host.MousePosition = new Vector3(500, 300, 0); Scene.Hold(true); Host.Frame();
            Host.MousePosition = new Vector3(500 + dx, 300, 0); Host.Frame();
            Scene.Hold(false); Host.Frame();
        };
        // A drag of 8 pixels is too short to count as a swipe.
        swipe(-8);
        Assert.False(go.animation.isPlaying);
        swipe(-20);
        // A 20-pixel drag to the left plays the next clip forward at speed 1, first "1" and then
        // "2".
        Assert.True(go.animation.IsPlaying("1") && go.animation["1"].speed == 1);
        swipe(-20);
        Assert.True(go.animation.IsPlaying("2"));
        swipe(20);
        Assert.True(go.animation.IsPlaying("2") && go.animation["2"].speed == -1);
        // A drag to the right replays the current clip backward at speed -1, starting near its
        // end.
        Assert.InRange(go.animation["2"].normalizedTime, 0.9f, 1);
    }

    [Fact]
    public void ButterflyFliesBetweenTwoTriggerPoints()
    {
        Scene.New();
        var fly = Scene.Box("butterfly", Vector3.zero).AddComponent<butterflyMove2>();
        fly.T_Point_Start = Scene.Trigger("start", new Vector3(-10, 0, 0)).transform;
        fly.T_Point_END = Scene.Trigger("end", new Vector3(10, 0, 0)).transform;
        Host.Frame();
        // The first frame moves the butterfly 40/60, about 0.667, toward the end trigger, which is
        // 40 units per second.
        Assert.Equal(40 / 60f, fly.transform.position.x, 3);
        Scene.Run(0.3f);
        // By 0.3 s it has passed the end trigger at x 10, and T_Point has switched to the start
        // trigger.
        Assert.Same(fly.T_Point_Start, fly.T_Point);
        Scene.Run(0.5f);
        Assert.Same(fly.T_Point_END, fly.T_Point);
        // 0.5 s later it has turned at the start trigger and is heading back, somewhere between
        // the two points.
        Assert.InRange(fly.transform.position.x, -9.5f, 9.5f);
    }
}
