// The Virtual Painter's tools, set up as the colouring page's scene holds them.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds a colouring page and drives the painter's GUI through ClickGui and its strokes through
/// Brush, then reads canvas pixels to see what was painted. The page is a camera carrying Paint, a
/// white 64x64 canvas on an 8-unit quad, and one 8x8 brush. Mode clicks the left column of buttons,
/// which are 35 GUI pixels apart starting at y 25; index 2 is colour mode and index 8 erase mode in
/// these tests. Each held brush frame blends 10 percent toward the target, so a white pixel's green
/// and blue fall to 0.9, 0.81 and then 0.729. Scene.New clears Paint's static toggles for every
/// test.
/// </summary>
public class PainterTests
{
    static readonly Color Red = new Color(1, 0, 0, 1);
    /// <summary>
    /// These fields are set by Page at the start of each test; xUnit builds a new instance for
    /// every test.
    /// </summary>
    GameObject quad;
    Texture2D canvas;
    Paint paint;

    /// <summary>Camera with Paint and its parts, a white 64x64 quad to paint and one 8x8 brush.</summary>
    void Page(Texture2D colours = null)
    {
        Camera cam = Scene.New();
        canvas = Scene.Texture(64, Color.white);
        quad = Scene.Quad("Canvas", Vector3.zero, 8, canvas);
        paint = cam.gameObject.AddComponent<Paint>();
        paint.objectToBePainted = quad;
        paint.brushTexture = new[] { Scene.Texture(8, Color.white) };
        // Empty lists make the panels for those modes show nothing to pick.
        paint.paintTexture = paint.paintBump = paint.paintParallax = paint.paintSpecular = new Texture2D[0];
        paint.paintIllumination = paint.paintDetail = new Texture2D[0];
        cam.GetComponent<ColourPicker>().colourPickerColour = colours;
        // This frame runs Paint's start-up against the canvas quad.
        Host.Frame();
    }

    /// <summary>
    /// Example: Mode(2) clicks the GUI point (20, 95).
    /// </summary>
    static void Mode(int index) { Scene.ClickGui(20, 25 + index * 35); }

    /// <summary>
    /// Each held frame paints once at the quad's centre, canvas pixel 32, and the release frame
    /// paints nothing; Brush(1) followed by Brush(2) therefore gives three blends.
    /// </summary>
    void Brush(int frames)
    {
        Scene.Point(Vector3.zero);
        Scene.Hold(true);
        for (int i = 0; i < frames; i++) Host.Frame();
        Scene.Hold(false);
        Host.Frame();
    }

    /// <summary>
    /// The sum of squared RGB differences must be under 1e-4, roughly 0.01 per channel, and alpha
    /// is ignored.
    /// </summary>
    static void Near(Color expected, Color actual)
    {
        Assert.True((expected - actual).r * (expected - actual).r + (expected - actual).g * (expected - actual).g
            + (expected - actual).b * (expected - actual).b < 1e-4f, expected + " != " + actual);
    }

    [Fact]
    public void ColourPickedFromTexture_BlendsTenPercentAFrameUnderBrush()
    {
        Page(Scene.Texture(128, Red));
        Mode(2);
        Assert.True(Paint.toggle_Col);
        // Clicking the red picker texture at (934, 84) picks red.
        Scene.ClickGui(934, 84);
        Near(Red, ColourPicker.colour);
        Brush(1);
        Near(new Color(1, 0.9f, 0.9f), canvas.GetPixel(32, 32));
        Near(new Color(1, 0.9f, 0.9f), canvas.GetPixel(28, 28));
        // The 8-pixel brush centred on pixel 32 covers pixels 28 to 35, so pixel 36 stays white.
        Near(Color.white, canvas.GetPixel(36, 32));
        Brush(2);
        Near(new Color(1, 0.729f, 0.729f), canvas.GetPixel(32, 32));
    }

    [Fact]
    public void GradientStripReadsItsResourcesPlaceholder()
    {
        Page(Scene.Texture(128, Red));
        Mode(2);
        // The gradient strip at (855, 84) must give white, not the red of the picker texture.
        Scene.ClickGui(855, 84);
        Near(Color.white, ColourPicker.colour);
    }

    [Fact]
    public void OtherCollidersAreIgnoredAndEdgeStrokePaintsUpToTheEdge()
    {
        Page(Scene.Texture(128, Red));
        paint.paintTexture = new[] { Scene.Texture(64, Red) };
        ColourPicker.colour = Red;
        Mode(2);
        Mode(1);
        // A smaller quad at z -1 sits in front of the canvas centre and takes the first raycast,
        // so nothing is painted there.
        Scene.Quad("other", new Vector3(0, 0, -1), 2, Scene.Texture(64, Color.white));
        Scene.Point(Vector3.zero);
        Scene.Hold(true);
        Host.Frame();
        Near(Color.white, canvas.GetPixel(32, 32));
        // Point (-3.9, -3.9) maps to uv about 0.0125, which is canvas pixel 0, so the brush covers
        // -4 to 3 and is clipped to pixels 0 to 3.
        Scene.Point(new Vector3(-3.9f, -3.9f, 0));
        Host.Frame();
        Near(new Color(1, 0.81f, 0.81f), canvas.GetPixel(0, 0));
        Near(new Color(1, 0.81f, 0.81f), canvas.GetPixel(3, 3));
        Near(Color.white, canvas.GetPixel(4, 4));
        // The clipped stroke must not produce an "out of bounds" log.
        Assert.False(Scene.Logged("out of bounds"));
    }

    [Fact]
    public void TextureModeBlendsChosenPaintTexture()
    {
        Page();
        paint.paintTexture = new[] { Scene.Texture(64, Red), Scene.Texture(64, Color.black) };
        Mode(1);
        // The panel point (969, 170) picks the second paint texture, black, so the centre goes to
        // 0.9 grey.
        Scene.ClickGui(969, 170);
        Brush(1);
        Near(new Color(0.9f, 0.9f, 0.9f), canvas.GetPixel(32, 32));
    }

    [Theory]
    [InlineData(3, "_BumpMap")]
    [InlineData(4, "_ParallaxMap")]
    [InlineData(5, "_Spec")]
    [InlineData(6, "_Illum")]
    [InlineData(7, "_Detail")]
    public void MapModesBlendChosenMapIntoHitMaterial(int mode, string property)
    {
        Page();
        Texture2D map = Scene.Texture(32, Color.white);
        quad.renderer.sharedMaterial.SetTexture(property, map);
        Texture2D[] choices = { Scene.Texture(32, Red) };
        if (mode == 3) paint.paintBump = choices;
        if (mode == 4) paint.paintParallax = choices;
        if (mode == 5) paint.paintSpecular = choices;
        if (mode == 6) paint.paintIllumination = choices;
        if (mode == 7) paint.paintDetail = choices;
        Mode(mode);
        Brush(1);
        // The map is 32 pixels wide, so its centre pixel 16 receives the blend while the canvas
        // stays white.
        Near(new Color(1, 0.9f, 0.9f), map.GetPixel(16, 16));
        Near(Color.white, canvas.GetPixel(32, 32));
    }

    [Fact]
    public void EraseModePaintsWhiteAndKeepsPickedColour()
    {
        Page();
        canvas.SetPixels(Enumerable.Repeat(Color.black, 64 * 64).ToArray());
        ColourPicker.colour = Red;
        Mode(8);
        Brush(1);
        // Erasing blends black 10 percent toward white, giving 0.1, and leaves the picked red in
        // place.
        Near(new Color(0.1f, 0.1f, 0.1f), canvas.GetPixel(32, 32));
        Near(Red, ColourPicker.colour);
    }

    [Fact]
    public void SidePanelPicksBrushFromScrolledColumn()
    {
        Page();
        paint.brushTexture = new[] { Scene.Texture(8, Color.white), Scene.Texture(2, Color.white) };
        ColourPicker.colour = Red;
        Mode(0);
        // Scrolled to 115, the click at (969, 55) picks the 2x2 brush, so pixel 30 lies outside
        // it.
        paint.scrollPosition = new Vector2(0, 115);
        Scene.ClickGui(969, 55);
        // The second Mode(0) closes the brush panel before colour mode is turned on.
        Mode(0);
        Mode(2);
        Brush(1);
        Near(new Color(1, 0.9f, 0.9f), canvas.GetPixel(32, 32));
        Near(Color.white, canvas.GetPixel(30, 30));
    }

    [Fact]
    public void EmptyListsShowTheirNotAssignedBoxes()
    {
        Page();
        paint.brushTexture = new Texture2D[0];
        Mode(0);
        Assert.Contains("\nNO BRUSHES\nASSIGNED", Host.Gui);
        // Each mode is toggled off again before the next one opens, so only one panel is shown at
        // a time.
        Mode(0);
        Mode(6);
        Assert.Contains("NO\nILLUMINATION\nMAP\nASSIGNED", Host.Gui);
        Mode(6);
        Mode(2);
        Assert.Contains("NO\nCOLOUR\nTEXTURE\nASSIGNED", Host.Gui);
    }

    [Fact]
    public void PlayButtonPlaysTheAnimation()
    {
        Page();
        paint.objectPlayAnimation = new GameObject("Book");
        Scene.Clips(paint.objectPlayAnimation, "Open");
        // The play button at (552, 743) plays "Open" on objectPlayAnimation.
        Scene.ClickGui(552, 743);
        Assert.True(paint.objectPlayAnimation.animation.IsPlaying("Open"));
    }

    [Fact]
    public void SaveTextureToFileWritesPngUnderDataPath()
    {
        Page();
        canvas.SetPixel(3, 5, Red);
        paint.SaveTextureToFile(canvas, "painted.png");
        var loaded = new Texture2D(2, 2);
        // The file is written under Application.dataPath, and reloading it must give the 64-pixel
        // width and the red pixel at (3, 5).
        Assert.True(loaded.LoadImage(File.ReadAllBytes(Path.Combine(Application.dataPath, "painted.png"))));
        Assert.Equal(64, loaded.width);
        Near(Red, loaded.GetPixel(3, 5));
        Near(Color.white, loaded.GetPixel(4, 5));
    }

    [Fact]
    public void StartReportsEachMissingPartAndPaintsNothing()
    {
        Page();
        paint.objectToBePainted = null;
        // Start checks the object, its renderer, its material and then its main texture, and logs
        // the first one it finds missing.
        paint.Start();
        Assert.True(Scene.Logged("No GameObject has been assigned"));
        paint.objectToBePainted = new GameObject("Bare");
        paint.Start();
        Assert.True(Scene.Logged("Does Not Have A Renderer"));
        paint.objectToBePainted.AddComponent<MeshRenderer>();
        paint.Start();
        Assert.True(Scene.Logged("Does Not Have A Material"));
        quad.renderer.sharedMaterial.mainTexture = null;
        paint.objectToBePainted = quad;
        paint.Start();
        Assert.True(Scene.Logged("Does Not Have A Main Texture"));
        // After a failed check, proceed is false and a brush stroke leaves the canvas white.
        Assert.False(paint.proceed);
        ColourPicker.colour = Red;
        Mode(2);
        Brush(1);
        Near(Color.white, canvas.GetPixel(32, 32));
    }

    [Fact]
    public void StartAddsMeshColliderAndDisablesOtherCollider()
    {
        Page();
        Assert.NotNull(quad.GetComponent<MeshCollider>());
        GameObject boxed = Scene.Quad("Boxed", Vector3.zero, 8, Scene.Texture(4, Color.white));
        Object.Destroy(boxed.GetComponent<MeshCollider>());
        // The frame lets the destroyed MeshCollider go before the BoxCollider is added.
        Host.Frame();
        boxed.AddComponent<BoxCollider>();
        paint.objectToBePainted = boxed;
        paint.Start();
        // Start turns the other collider off, adds a MeshCollider and lets painting proceed.
        Assert.False(boxed.GetComponent<BoxCollider>().enabled);
        Assert.NotNull(boxed.GetComponent<MeshCollider>());
        Assert.True(paint.proceed);
    }

    [Fact]
    public void JumpSwitchesToRotateAndAxesTurnAndPushCamera()
    {
        Page();
        Transform cam = Camera.main.transform;
        Host.Keys.Add(KeyCode.Space);
        Host.Frame();
        Host.Keys.Clear();
        // Space switches the camera from paint mode to rotate mode.
        Assert.True(CameraFreeMovement.rotate);
        Assert.False(CameraFreeMovement.paint);
        Host.Axes["Mouse X"] = 2;
        Host.Frame();
        float first = cam.eulerAngles.y;
        Assert.InRange(first, 0.1f, 9.9f);
        Host.Axes["Mouse X"] = 0;
        Scene.Run(1);
        // Mouse X of 2 turns the camera only part of the way in one frame, and it eases to a yaw
        // of 10 within a second.
        Assert.Equal(10, cam.eulerAngles.y, 1);
        Host.Axes["Horizontal"] = 1;
        Host.Frame();
        Rigidbody body = cam.GetComponent<Rigidbody>();
        float speed = body.velocity.magnitude;
        Assert.True(speed > 0);
        Host.Frame();
        // The Horizontal axis pushes the camera body, and the drag is then 200 times the speed
        // measured one frame earlier.
        Assert.Equal(speed * 200, body.drag, 1);
        Host.Keys.Add(KeyCode.Space);
        Host.Frame();
        Assert.True(CameraFreeMovement.paint);
    }
}
