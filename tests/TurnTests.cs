// Turning, swiping and tapping pages.
using System.Linq;
using UnityEngine;
using Xunit;

public class TurnTests
{
    /// <summary>
    /// Makes count renderer objects named with a numeric suffix, each with its own material, so the
    /// alpha written to _Color can be read back per object.
    /// </summary>
    static GameObject[] Tinted(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            var go = new GameObject(name + i, typeof(MeshRenderer));
            go.renderer.sharedMaterial = new Material((Shader)null);
            return go;
        }).ToArray();
    }

    /// <summary>
    /// Reads the alpha from the per-renderer material that the page scripts fade.
    /// </summary>
    static float Alpha(GameObject go) { return go.renderer.material.GetColor("_Color").a; }

    /// <summary>
    /// Presses at from and runs one frame so the press registers there, then moves to to without
    /// running a frame. The button stays held, so each caller must release it or run frames with it
    /// still down.
    /// </summary>
    static void Drag(Vector3 from, Vector3 to)
    {
        Host.MousePosition = from;
        Scene.Hold(true);
        Host.Frame();
        Host.MousePosition = to;
    }

    [Fact]
    public void TapSpinsWheelSlowingAndParkedButterflyFliesTwoLegs()
    {
        Scene.New();
        var wheel = new GameObject("ForestAll_p2").AddComponent<ration>();
        wheel.ration_object = wheel.gameObject;
        var fly = new GameObject("butterfly_low_p2").AddComponent<Butterfly_Move_scene2>();
        fly.Start_object = new GameObject("start");
        fly.End_object = new GameObject("end");
        fly.End_object.transform.position = new Vector3(8, 0, 0);
        fly.rand_S = fly.rand_E = 4;
        wheel.G_Butterfly = new[] { fly.gameObject };
        Host.Frame();
        // bfint is 2 after the first frame, and the loop below waits for it to return to that
        // value.
        Assert.Equal(2, fly.bfint);
        Scene.Click(10, 10);
        // The expected value is 500 − 5 × 0.05 = 499.75, compared to two decimal places.
        Assert.Equal(500 - 5 * (1 / 60f + 2 / 60f), wheel.dist, 2);
        Assert.True(wheel.transform.eulerAngles.y > 0);
        float nearest = 99, top = 0;
        // Runs at least 200 frames so the butterfly can leave, then keeps going until bfint is
        // back at 2, with 1200 frames as a cap.
        for (int i = 0; i < 1200 && (i < 200 || fly.bfint != 2); i++)
        {
            Host.Frame();
            nearest = Mathf.Min(nearest, Vector3.Distance(fly.transform.position, new Vector3(8, 0, 0)));
            top = Mathf.Max(top, fly.transform.position.y);
        }
        Assert.True(wheel.dist < 100);
        Quaternion still = wheel.transform.rotation;
        Host.Frame();
        // One more frame must leave the rotation unchanged and at identity, so the wheel has
        // stopped and is not just turning slowly.
        Assert.True(still == wheel.transform.rotation && still == Quaternion.identity);
        Assert.Equal(2, fly.bfint);
        // Coming within 2 units of the end point at x = 8 and rising above y = 0.5 show that both
        // legs of the flight happened.
        Assert.True(nearest < 2 && top > 0.5f);
        // The end object must keep its name.
        Assert.Equal("end", fly.End_object.name);
    }

    [Fact]
    public void PressTurnsObjectAndCrossFadesForestToCity()
    {
        Scene.New();
        var page = new GameObject("house_p5").AddComponent<rotation_scen5>();
        page.ration_object = page.gameObject;
        page.G_forest = Tinted("forest", 2);
        page.G_City = Tinted("city", 1);
        Host.Frame();
        // The forest starts opaque and the city starts transparent.
        Assert.Equal(1, Alpha(page.G_forest[1]));
        Assert.Equal(0, Alpha(page.G_City[0]));
        Drag(new Vector3(500, 300, 0), new Vector3(400, 300, 0));
        Scene.Hold(false);
        float start = page.transform.eulerAngles.y;
        Scene.Run(1);
        // A 100-pixel leftward drag turns the object 100 degrees in one second. Repeat wraps the
        // sum into 0–360 so it can be compared with eulerAngles.
        Assert.Equal(Mathf.Repeat(start + 100, 360), page.transform.eulerAngles.y, 1);
        // The fades assume 61 steps of 1/60 s. The forest loses 0.3 per second, giving 1 − 0.305 =
        // 0.695, and the city gains 0.2 per second, giving about 0.203.
        Assert.Equal(1 - 0.3f * 61 / 60, Alpha(page.G_forest[0]), 3);
        Assert.Equal(0.2f * 61 / 60, Alpha(page.G_City[0]), 3);
        // Six more seconds take both fades to their limits, where they must stop at exactly 0 and
        // 1.
        Scene.Run(6);
        Assert.Equal(0, Alpha(page.G_forest[0]));
        Assert.Equal(1, Alpha(page.G_City[0]));
        Drag(new Vector3(500, 300, 0), new Vector3(600, 300, 0));
        float y = page.transform.eulerAngles.y;
        Host.Frame();
        // A 100-pixel rightward drag turns the other way, by 100/60 ≈ 1.67 degrees in one frame.
        Assert.Equal(Mathf.Repeat(y - 100 / 60f, 360), page.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void DraggingPickedObjectSpinsItAndSectorSetsGroupAlpha()
    {
        Scene.New();
        var page = new GameObject("Script").AddComponent<rotation_scen8>();
        page.camera = Camera.main;
        GameObject watch = Scene.Box("pocket_watch_p8", Vector3.zero);
        // The door is tagged ExceptionObject; the last drag checks that a press starting on it
        // picks nothing.
        Scene.Box("door", new Vector3(3, 0, 0)).tag = "ExceptionObject";
        page.forest = Tinted("forest", 1);
        page.forest_city = Tinted("forest_city", 1);
        page.city = Tinted("city", 1);
        Host.Frame();
        // The press starts at (512, 384) and drags 90 pixels right. The watch must be picked from
        // there and must keep turning while the button is held.
        Drag(new Vector3(512, 384, 0), new Vector3(602, 384, 0));
        float[] expect = { 0.75f, 0, 0 };
        for (int sector = 0; sector < 3; sector++)
        {
            // Twenty frames, then 80 frames per sector, at 1.5 degrees per frame give yaws of 30,
            // 150 and 270: one angle in each 120-degree sector.
            for (int i = 0; i < (sector == 0 ? 20 : 80); i++) Host.Frame();
            Assert.Equal(30 + 120 * sector, watch.transform.eulerAngles.y, 1);
            GameObject[][] groups = { page.forest, page.forest_city, page.city };
            // Only the group that matches the current sector shows alpha 0.75; the other two must
            // be 0.
            for (int g = 0; g < 3; g++) Assert.Equal(g == sector ? 0.75f : 0, Alpha(groups[g][0]), 2);
        }
        Scene.Hold(false);
        Host.Frame();
        // Releasing the button must clear the picked object.
        Assert.Null(page.ration_object);
        // A drag that starts over the tagged door must leave nothing picked.
        Drag(Camera.main.WorldToScreenPoint(new Vector3(3, 0, 0)), new Vector3(900, 384, 0));
        Host.Frame();
        Assert.Null(page.ration_object);
    }

    [Fact]
    public void HorizontalDragTurnsAndVerticalSwipesFlipAndFlipBack()
    {
        Scene.New();
        var page = new GameObject("Rotation_obj_P13").AddComponent<rotation_scene13>();
        page.ration_object = page.gameObject;
        Host.Frame();
        Drag(new Vector3(500, 300, 0), new Vector3(300, 300, 0));
        Scene.Run(1);
        // A 200-pixel leftward drag held for one second gives 20 degrees of yaw.
        Assert.Equal(20, page.transform.eulerAngles.y, 0);
        Scene.Hold(false);
        Host.Frame();
        // Resets the rotation so each flip is checked from a known starting point.
        page.transform.rotation = Quaternion.identity;
        for (int flip = 1; flip <= 2; flip++)
        {
            // In the second round the object is first turned sideways for half a second. Expecting
            // Euler(360, 0, 0) afterwards means that yaw must not remain.
            if (flip == 2) { Drag(new Vector3(500, 300, 0), new Vector3(300, 300, 0)); Scene.Run(0.5f); Scene.Hold(false); Host.Frame(); }
            // A 200-pixel upward swipe flips the object 180 degrees about x, so after round flip
            // the expected rotation is Euler(flip × 180, 0, 0).
            Drag(new Vector3(500, 300, 0), new Vector3(500, 500, 0));
            Host.Frame();
            Scene.Hold(false);
            Scene.Run(3);
            Assert.True(page.transform.rotation == Quaternion.Euler(flip * 180, 0, 0), page.transform.eulerAngles.ToString());
        }
    }

    [Fact]
    public void SwipeFlipsAndSendsButterflyAlongItsWaypoints()
    {
        Scene.New();
        var page = new GameObject("Rotation_obj_P13").AddComponent<rotation_13>();
        page.ration_object = page.gameObject;
        var fly = new GameObject("butterfly_P13").AddComponent<Butterfly_Move_scene13>();
        page.butterfly = fly.gameObject;
        fly.speed = 5;
        fly.traget_obj = new[] { new GameObject("w1"), new GameObject("w2") };
        fly.traget_obj[0].transform.position = new Vector3(0, 2, 0);
        fly.traget_obj[1].transform.position = new Vector3(2, 2, 0);
        Host.Frame();
        // This swipe is downward, yet the expected flip is still 180 degrees about x.
        Drag(new Vector3(500, 500, 0), new Vector3(500, 300, 0));
        Host.Frame();
        Scene.Hold(false);
        float nearest = 99;
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            // Distance to the second waypoint (2, 2, 0) is tracked only while traget_nm is 1, so
            // only the leg aimed at that waypoint counts.
            if (fly.traget_nm == 1) nearest = Mathf.Min(nearest, Vector3.Distance(fly.transform.position, new Vector3(2, 2, 0)));
        }
        Assert.True(page.transform.rotation == Quaternion.Euler(180, 0, 0));
        Assert.Equal(180, page.oldangles);
        Assert.True(nearest <= 0.4f);
        // After 600 frames the butterfly must be back exactly at the origin.
        Assert.Equal(Vector3.zero, fly.transform.position);
    }

    [Fact]
    public void ButtonsLightInTurnTapsPlaySoundsAndDragTurns()
    {
        Scene.New();
        GameObject nose = new GameObject("noseflute_P15", typeof(AudioSource));
        var p15 = nose.AddComponent<Player15>();
        p15.G_Button = Enumerable.Range(1, 3).Select(i => Scene.Box(i + "_P15", new Vector3(2 * i - 4, 2, 0))).ToArray();
        // Three one-second mono clips named note1 to note3, matching the button numbers.
        p15.A_Sound = Enumerable.Range(1, 3).Select(i => AudioClip.Create("note" + i, 44100, 1, 44100, false, false)).ToArray();
        p15.ration_object = new GameObject("polySurface11_P15");
        Host.Frame();
        for (int step = 0; step < 4; step++)
        {
            // Exactly one button is lit at a time, advancing every half second and wrapping
            // around: step 0 lights button 1, and so does step 3.
            Assert.Equal(new[] { step % 3 == 0, step % 3 == 1, step % 3 == 2 }, p15.G_Button.Select(b => b.activeSelf));
            Scene.Run(0.5f);
        }
        GameObject lit = p15.G_Button.First(b => b.activeSelf);
        Scene.Tap(lit);
        // Button names start with their number, so tapping 2_P15 must play note2.
        Assert.Equal("note" + lit.name[0], nose.audio.clip.name);
        Assert.True(nose.audio.isPlaying);
        Drag(new Vector3(500, 100, 0), new Vector3(300, 100, 0));
        Scene.Run(1);
        // A 200-pixel leftward drag held for one second turns the surface 20 degrees about z.
        Assert.Equal(20, p15.ration_object.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void EachFairyTapPlaysTheNextClipAndOtherTapsReplay()
    {
        Scene.New();
        GameObject fairy = Scene.Box("ch_fairy_P16", Vector3.zero);
        fairy.AddComponent<AudioSource>();
        Scene.Clips(fairy, "MusicA", "MusicB", "MusicC");
        var p16 = fairy.AddComponent<Player16>();
        p16.A_Sound = Enumerable.Range(0, 3).Select(i => AudioClip.Create("s" + i, 44100, 1, 44100, false, false)).ToArray();
        GameObject other = Scene.Box("tree", new Vector3(3, 0, 0));
        Host.Frame();
        // MusicA must already be playing after the first frame.
        Assert.True(fairy.animation.IsPlaying("MusicA"));
        string[] music = { "MusicB", "MusicC", "MusicA", "MusicB" };
        for (int tap = 0; tap < 4; tap++)
        {
            Scene.Tap(fairy);
            // Each tap advances the sound by one and wraps after three. The four taps give s1, s2,
            // s0, s1, together with MusicB, MusicC, MusicA, MusicB.
            Assert.Equal("s" + (tap + 1) % 3, fairy.audio.clip.name);
            Assert.True(fairy.animation.IsPlaying(music[tap]) && fairy.audio.isPlaying);
        }
        fairy.audio.Stop();
        // Tapping another object must replay the current clip, s1, and not advance to the next
        // one.
        Scene.Tap(other);
        Assert.True(fairy.audio.isPlaying);
        Assert.Equal("s1", fairy.audio.clip.name);
    }

    [Fact]
    public void SeedBurstsOnlyAfterIdleAndFlowerGrowsSpinning()
    {
        Scene.New();
        GameObject seed = Scene.Box("seed_big", Vector3.zero);
        Scene.Clips(seed, "Explo", "Idle");
        seed.AddComponent<Seed>().G_Seed = new GameObject("Q_P21");
        var flower = new GameObject("flower").AddComponent<FlowerGrowUp>();
        Host.Frame();
        // The flower starts at zero scale.
        Scene.Near(Vector3.zero, flower.transform.localScale, 0.01f);
        Scene.Tap(seed);
        Assert.True(seed.animation.IsPlaying("Explo"));
        Scene.Run(2);
        Scene.Tap(seed);
        // A tap two seconds after the burst must leave no animation playing, so a second burst
        // cannot follow the first straight away.
        Assert.False(seed.animation.isPlaying);
        Scene.Run(8);
        Assert.True(seed.animation.IsPlaying("Idle"));
        Scene.Tap(seed);
        // Even with Idle playing, this tap must not start Explo; the tap one second later must.
        Assert.False(seed.animation.IsPlaying("Explo"));
        Scene.Run(1);
        Scene.Tap(seed);
        Assert.True(seed.animation.IsPlaying("Explo"));
        // By the end the flower has grown to a uniform scale of 2.5.
        Scene.Near(new Vector3(2.5f, 2.5f, 2.5f), flower.transform.localScale, 0.01f);
    }

    [Fact]
    public void SeedTapShowsItsFlowerAndHidesSeed()
    {
        Scene.New();
        var play = new GameObject("Script_P22").AddComponent<Play22>();
        play.G_Flower = Enumerable.Range(1, 6).Select(i => new GameObject("Flower" + i)).ToArray();
        foreach (GameObject f in play.G_Flower) f.SetActive(false);
        GameObject[] seeds = Enumerable.Range(1, 6).Select(i => Scene.Box("Seed" + i + "_P22", new Vector3(2 * i - 7, 0, 0))).ToArray();
        Host.Frame();
        // Taps seed 6, then seed 2. Shown flowers stay shown, so after the second tap flowers 2
        // and 6 are both active.
        foreach (int n in new[] { 6, 2 })
        {
            Scene.Tap(seeds[n - 1]);
            Assert.False(seeds[n - 1].activeSelf);
            // The tapped seed must be hidden and also renamed Flower.
            Assert.Equal("Flower", seeds[n - 1].name);
            Assert.Equal(Enumerable.Range(1, 6).Select(i => i == n || i == 6), play.G_Flower.Select(f => f.activeSelf));
        }
    }

    [Fact]
    public void EventObjTapPlaysStatusAndButterfliesClimbAndFall()
    {
        Camera cam = Scene.New();
        var touch = new GameObject("touch").AddComponent<touch_obj_scene26>();
        touch.camera = cam;
        touch.eventObj = "ch_daughter_P26";
        GameObject daughter = Scene.Box("ch_daughter_P26", Vector3.zero);
        touch.Animation_player = Scene.Controller("daughter").gameObject;
        Animation_Controller flyAc = Scene.Controller("butterfly_low_P26");
        var fly = flyAc.gameObject.AddComponent<butterfly_scene26>();
        fly.cam = cam;
        fly.max = 2;
        touch.butterfly = new[] { flyAc.gameObject };
        Host.Frame();
        // A tap on an object whose name differs from eventObj must leave the butterfly's
        // Animations_Num at 0.
        Scene.Tap(Scene.Box("other", new Vector3(3, 0, 0)));
        Assert.Equal(0, flyAc.Animations_Num);
        Scene.Tap(daughter);
        Assert.True(touch.Animation_player.animation.IsPlaying("act") && flyAc.animation.IsPlaying("act"));
        float top = 0, widest = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            top = Mathf.Max(top, fly.transform.position.y);
            widest = Mathf.Max(widest, cam.fieldOfView);
        }
        // Within 60 frames the butterfly must climb to at least max (2) and the field of view must
        // widen past 65.
        Assert.True(top >= 2 && widest > 65);
        Assert.True(fly.transform.position.y <= 0.01f);
        // Both must then come back: the butterfly to y ≤ 0.01 and the field of view to 60.
        Assert.Equal(60, cam.fieldOfView, 0);
    }
}
