// The shared scene helper: builds objects as a scene would hold them and plays input through Host.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    /// <summary>An empty scene with a main camera at (0, 0, -10) looking along +z.</summary>
    public static Camera New()
    {
        Host.Reset();
        Paint.toggle_Brush = Paint.toggle_Tex = Paint.toggle_Col = Paint.toggle_Bmp = Paint.toggle_Par = false;
        Paint.toggle_Spec = Paint.toggle_Illu = Paint.toggle_Detail = Paint.toggle_Erase_Tex = false;
        CameraFreeMovement.rotate = false;
        CameraFreeMovement.paint = true;
        Player.b_Hit = false;
        Random.seed = 1;
        var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        return cam.camera;
    }

    public static GameObject Box(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name, typeof(BoxCollider));
        if (parent != null) go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    public static GameObject Trigger(string name, Vector3 position)
    {
        GameObject go = Box(name, position);
        go.collider.isTrigger = true;
        return go;
    }

    public static Texture2D Texture(int size, Color color)
    {
        var t = new Texture2D(size, size);
        t.SetPixels(Enumerable.Repeat(color, size * size).ToArray());
        return t;
    }

    /// <summary>A textured quad (MeshRenderer and MeshCollider) facing the camera.</summary>
    public static GameObject Quad(string name, Vector3 position, float scale, Texture2D texture)
    {
        var go = new GameObject(name, typeof(MeshRenderer), typeof(MeshCollider));
        go.transform.position = position;
        go.transform.localScale = new Vector3(scale, scale, 1);
        go.renderer.sharedMaterial = new Material((Shader)null) { mainTexture = texture };
        return go;
    }

    public static Animation Clips(GameObject go, params string[] names)
    {
        Animation a = go.animation ?? go.AddComponent<Animation>();
        foreach (string n in names) a.AddClip(new AnimationClip { length = 1 }, n);
        return a;
    }

    /// <summary>An object with clips "idle", "act" and "shot" and an Animation_Controller over them.</summary>
    public static Animation_Controller Controller(string name)
    {
        var go = new GameObject(name);
        Clips(go, "idle", "act", "shot");
        var ac = go.AddComponent<Animation_Controller>();
        ac.Animations = new[] { "idle", "act", "shot" };
        return ac;
    }

    /// <summary>Paints the screen image with a colour that tells each pixel's position.</summary>
    public static void PaintScreen()
    {
        Texture2D screen = Host.ScreenImage;
        for (int y = 0; y < screen.height; y++)
            for (int x = 0; x < screen.width; x++) screen.SetPixel(x, y, new Color((x % 256) / 255f, (y % 256) / 255f, (x / 256 + y / 256 * 5) / 255f));
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f) Host.Frame();
    }

    public static void Point(Vector3 world) { Host.MousePosition = Camera.main.WorldToScreenPoint(world); }
    public static void Hold(bool down) { Host.MouseButtons[0] = down; }

    /// <summary>Presses and releases the left button at a screen pixel, one frame each.</summary>
    public static void Click(float x, float y)
    {
        Host.MousePosition = new Vector3(x, y, 0);
        Hold(true); Host.Frame();
        Hold(false); Host.Frame();
    }

    /// <summary>Clicks at a point of the 1024x768 GUI space (origin top-left).</summary>
    public static void ClickGui(float x, float y) { Click(x, Screen.height - y); }

    public static void Tap(GameObject target) { Point(target.transform.position); Hold(true); Host.Frame(); Hold(false); Host.Frame(); }

    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, expected + " != " + actual);
    }

    public static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }
}
