// The start: does the host's part for the colouring page. It builds the page as its scene holds it,
// plays input through Host (Colour on in the toolbar, a click on the picker, a drag across the
// quad), saves the painted texture and prints what changed and where the file went.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
    static Texture2D Filled(int size, Func<int, int, Color> colour)
    {
        var t = new Texture2D(size, size);
        for (int y = 0; y < size; y++)
            for (int x = 0; x < size; x++) t.SetPixel(x, y, colour(x, y));
        return t;
    }

    static void Click(float x, float y, bool down)
    {
        Host.MousePosition = new Vector3(x, y, 0);
        Host.MouseButtons[0] = down;
        Host.Frame();
    }

    static void Main()
    {
        var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);

        Texture2D canvas = Filled(64, (x, y) => Color.white);
        var quad = new GameObject("Page", typeof(MeshRenderer));
        quad.transform.localScale = new Vector3(8, 8, 1);
        quad.renderer.sharedMaterial = new Material((Shader)null) { mainTexture = canvas };

        Paint paint = cam.AddComponent<Paint>();
        paint.objectToBePainted = quad;
        paint.brushTexture = new[] { Filled(8, (x, y) => Color.white) };
        paint.paintTexture = paint.paintBump = paint.paintParallax = paint.paintSpecular = new Texture2D[0];
        paint.paintIllumination = paint.paintDetail = new Texture2D[0];
        // The colour texture: red on its left half, blue on its right.
        cam.GetComponent<ColourPicker>().colourPickerColour = Filled(128, (x, y) => x < 64 ? new Color(1, 0, 0) : new Color(0, 0, 1));
        Host.Frame();

        Click(20, 768 - 90, true); Click(20, 768 - 90, false);   // Colour on in the toolbar
        Click(900, 768 - 84, true); Click(900, 768 - 84, false); // the red half of the picker
        Console.WriteLine("Colour mode: " + Paint.toggle_Col + ", picked colour: " + ColourPicker.colour);

        for (int x = 300; x <= 720; x += 6) Click(x, 384, true);  // a drag across the quad's middle
        Click(720, 384, false);

        Color[] pixels = canvas.GetPixels();
        int changed = pixels.Count(c => c != Color.white);
        Console.WriteLine("Painted texels: " + changed + " of " + pixels.Length + "; centre texel now " + canvas.GetPixel(32, 32));

        paint.SaveTextureToFile(canvas, "painted.png");
        Console.WriteLine("Saved: " + Path.Combine(Application.dataPath, "painted.png"));
    }
}
