// Screenshots and the eraser.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Lists the files in Application.persistentDataPath that match a wildcard pattern, so the
    /// tests can count and name every screenshot written there.
    /// </summary>
    static string[] Files(string pattern) { return Directory.GetFiles(Application.persistentDataPath, pattern); }

    /// <summary>
    /// Decodes a saved image file back into a texture; LoadImage replaces the 2×2 starting size,
    /// and the assert fails the test if the bytes are not a readable image.
    /// </summary>
    static Texture2D Load(string file)
    {
        var t = new Texture2D(2, 2);
        Assert.True(t.LoadImage(File.ReadAllBytes(file)));
        return t;
    }

    /// <summary>
    /// Builds an object with a MeshRenderer and its own material, so a controller can assign a
    /// captured texture that the test then reads back through mainTexture.
    /// </summary>
    static GameObject Plane(string name)
    {
        var go = new GameObject(name, typeof(MeshRenderer));
        go.renderer.sharedMaterial = new Material((Shader)null);
        return go;
    }

    [Fact]
    public void TapCapturesScreenShowsItAndPlaysControllers()
    {
        Scene.New();
        Scene.PaintScreen();
        var cc = new GameObject("Capture").AddComponent<cameracontroller>();
        cc.ShowPlane = Plane("ShowPlane");
        Animation_Controller[] acs = { Scene.Controller("dad"), Scene.Controller("son") };
        cc.Animation_player = acs.Select(a => a.gameObject).ToArray();
        // One frame before the click lets the controller start before any input arrives.
        Host.Frame();
        Scene.Click(5, 5);
        // Each capture must write exactly one JPEG with the mygame- prefix.
        string file = Assert.Single(Files("mygame-*.jpg"));
        var shown = (Texture2D)cc.ShowPlane.renderer.material.mainTexture;
        Assert.Equal(1024, shown.width);
        // Checking the pixel at (700, 500) on both the shown texture and the decoded file shows
        // that each holds the painted screen and not a blank image.
        Assert.Equal(Host.ScreenImage.GetPixel(700, 500), shown.GetPixel(700, 500));
        Assert.Equal(Host.ScreenImage.GetPixel(700, 500), Load(file).GetPixel(700, 500));
        Assert.All(acs, a => Assert.True(a.animation.IsPlaying("act")));
        Scene.Click(5, 5);
        Host.Frame();
        // Unity's overloaded == reports a destroyed object as null, so the second click must
        // destroy the first texture while the plane still shows a texture.
        Assert.True(shown == null && cc.ShowPlane.renderer.material.mainTexture != null);
        foreach (string f in Files("*")) File.Delete(f);
        // The folder is emptied first so that a click with GuiBf cleared can be seen to write
        // nothing.
        cc.GuiBf = false;
        Scene.Click(5, 5);
        Assert.Empty(Files("*"));
    }

    [Theory]
    [InlineData(typeof(CameraController_scene27), 50, 60)]
    [InlineData(typeof(CameraController_scene272), 900, 500)]
    public void ButtonSavesScaledSquareAndShowsItOnBothPlanes(System.Type controller, float guiX, float guiY)
    {
        Scene.New();
        // A 1190×628 screen puts the corners of the saved square on known screen pixels.
        Host.ScreenWidth = 1190;
        Host.ScreenHeight = 628;
        Scene.PaintScreen();
        var go = new GameObject("Capture");
        var cc = (MonoBehaviour)go.AddComponent(controller);
        GameObject plane = Plane("ShowPlane"), plane2 = Plane("ShowPlane2");
        controller.GetField("ShowPlane").SetValue(cc, plane);
        controller.GetField("ShowPlane2").SetValue(cc, plane2);
        Host.Frame();
        // GUI y counts from the top and mouse y counts from the bottom, so y is flipped: for guiY
        // 60 the mouse y is 568.
        Host.MousePosition = new Vector3(guiX, 628 - guiY, 0);
        Scene.Hold(true);
        Host.Frame();
        Assert.True((bool)controller.GetField("GuiBf").GetValue(cc));
        Texture2D saved = Load(Assert.Single(Files("mygame-*.jpg")));
        // The corner pairs below fix the crop: saved (0,0) is screen (320,70) and saved (519,519)
        // is screen (839,589). That is a 520-pixel square, since 320 + 519 = 839 and 70 + 519 =
        // 589.
        Assert.Equal(520, saved.width);
        Assert.Equal(520, saved.height);
        Assert.Equal(Host.ScreenImage.GetPixel(320, 70), saved.GetPixel(0, 0));
        Assert.Equal(Host.ScreenImage.GetPixel(839, 589), saved.GetPixel(519, 519));
        Scene.Hold(false);
        Host.Frame();
        Assert.Equal(520, plane.renderer.material.mainTexture.width);
        // Both planes must share one texture object, not two copies.
        Assert.Same(plane.renderer.material.mainTexture, plane2.renderer.material.mainTexture);
        Assert.True(plane2.renderer.enabled);
        // plane2 is visible after release and must be hidden again within two seconds.
        Scene.Run(2);
        Assert.False(plane2.renderer.enabled);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "mygame-*.png")]
    [InlineData(RuntimePlatform.WindowsPlayer, "scriptmygame-*.png")]
    public void HoldingACapturesScreenshots(RuntimePlatform platform, string pattern)
    {
        Scene.New();
        Host.Platform = platform;
        new GameObject("Shot").AddComponent<print>();
        Host.Frame();
        // No file may exist before A is held, which ties the capture to the key.
        Assert.Empty(Files("*"));
        Host.Keys.Add(KeyCode.A);
        Host.Frame();
        // The Windows player case expects a script prefix on the file name and the Android case
        // does not; both write PNG.
        string file = Assert.Single(Files(pattern));
        Assert.Equal(Host.ScreenImage.GetPixel(3, 3), Load(file).GetPixel(3, 3));
    }

    /// <summary>
    /// Puts a 64×64 white texture on an 8-unit quad at the origin, so each texel spans 0.125 world
    /// units. It then wires an Eraser to the camera and to one animation controller that it plays.
    /// </summary>
    static Eraser EraserPage(out Texture2D texture, out Animation_Controller ac)
    {
        Camera cam = Scene.New();
        texture = Scene.Texture(64, Color.white);
        Scene.Quad("Picture", Vector3.zero, 8, texture);
        Eraser eraser = new GameObject("Eraser").AddComponent<Eraser>();
        eraser.camera = cam;
        ac = Scene.Controller("Hero");
        eraser.Animation_player = new[] { ac.gameObject };
        return eraser;
    }

    /// <summary>
    /// Aims at the centre of texel (u, v), then runs a frame so the eraser sees it. For u = 32 the
    /// x coordinate is 32.5 / 64 × 8 − 4 = 0.0625 world units.
    /// </summary>
    static void Rub(int u, int v)
    {
        Scene.Point(new Vector3((u + 0.5f) / 64 * 8 - 4, (v + 0.5f) / 64 * 8 - 4, 0));
        Host.Frame();
    }

    [Fact]
    public void RubbingClearsTexelsAndEndPlaysOnceEnoughAreErased()
    {
        Eraser eraser = EraserPage(out Texture2D texture, out Animation_Controller ac);
        Host.Frame();
        Scene.Hold(true);
        Rub(32, 32);
        Scene.Hold(false);
        Host.Frame();
        // One rub at texel 32 clears texels 27 through 36 on each axis, a 10×10 block from u − 5
        // to u + 4. Texels 26 and 37 stay opaque.
        Assert.Equal(0, texture.GetPixel(27, 27).a);
        Assert.Equal(0, texture.GetPixel(36, 36).a);
        Assert.Equal(1, texture.GetPixel(37, 32).a);
        Assert.Equal(1, texture.GetPixel(26, 32).a);
        // Forty GUI clicks before enough of the picture is erased must not start the animation.
        for (int i = 0; i < 40; i++) Scene.ClickGui(50, 80);
        Assert.False(ac.animation.IsPlaying("act"));
        Scene.Hold(true);
        // Rubs at 5, 15, …, 55 clear the blocks 0–9 through 50–59 on each axis, tiling a 60×60
        // area.
        for (int u = 5; u < 64; u += 10)
            for (int v = 5; v < 64; v += 10) Rub(u, v);
        Scene.Hold(false);
        Host.Frame();
        Scene.ClickGui(50, 80);
        // 3600 is the area of that union. Thirty-seven rubs of 100 texels each would give 3700, so
        // the texels the first rub overlapped must not be counted twice.
        Assert.Equal(60 * 60, eraser.pixeQty);
        Assert.True(ac.animation.IsPlaying("act"));
    }

    [Fact]
    public void NarrowScreenRubsWiderSquare()
    {
        EraserPage(out Texture2D texture, out _);
        // With the screen 512 pixels wide, the same rub clears texels 22 through 41, a 20-texel
        // block twice as wide as before.
        Host.ScreenWidth = 512;
        Host.Frame();
        Scene.Hold(true);
        Rub(32, 32);
        Assert.Equal(0, texture.GetPixel(22, 22).a);
        Assert.Equal(0, texture.GetPixel(41, 41).a);
        Assert.Equal(1, texture.GetPixel(42, 32).a);
    }
}
