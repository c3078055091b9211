/*
 * Captures a square region of the screen when the player taps anywhere, saves it to persistent
 * storage, then reads the file back into a texture and shows it on two planes, the second only for
 * two seconds. Awake compares the current resolution with a 1190×628 reference to get scale
 * factors, and UploadPNG uses them to place the capture square. OnGUI draws an invisible
 * full-screen button that starts UploadPNG. GuiBf holds back further taps until the capture file
 * has been written.
 */
#region

using System;
using System.Collections;
using System.IO;

using UnityEngine;

#endregion

public class CameraController_scene272 : MonoBehaviour
{
    private string imagePath;

    public GameObject ShowPlane;
    public GameObject ShowPlane2;

    private byte[] rawJPG;

    public float baseHeight = 628;
    public float baseWidth = 1190;
    public float ProportionW;
    public float ProportionH;
    public GameObject ResponseObj;
    public DateTime t1;
    public DateTime t2;


    public bool ResponseBf = true;
    public float pop;
    public bool GuiBf = true;

    private void Awake()
    {
        ProportionW = Screen.width / baseWidth;
        ProportionH = Screen.height / baseHeight;
        // pop is the larger of the two ratios. For example, on a 1920×1080 screen, ProportionW =
        // 1920/1190 ≈ 1.613 and ProportionH = 1080/628 ≈ 1.720, so pop ≈ 1.720.
        pop = ProportionW > ProportionH ? ProportionW : ProportionH;
    }


    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //show current screen
    private IEnumerator OnSreenShotBtnClick()
    {
        yield return new WaitForEndOfFrame();
        var time = DateTime.Now;
        // The name has one-second resolution, so two captures within the same second write to the
        // same file.
        var filename = string.Format("mygame-{0}-{1}-{2}-{3}-{4}-{5}.jpg", time.Year, time.Month, time.Day, time.Hour,
                                      time.Minute, time.Second);
        string cptrAddr, readAddr;
        // Capture and read paths are chosen per platform. On iOS both are the bare file name. On
        // Android the capture uses the bare name but the read goes through persistentDataPath.
        // Elsewhere both use the full persistentDataPath path.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                cptrAddr = filename;
                readAddr = filename;
                break;

            case RuntimePlatform.Android:
                cptrAddr = filename;
                readAddr = Application.persistentDataPath + "/" + filename;
                break;
            default:
                cptrAddr = Application.persistentDataPath + "/" + filename;
                readAddr = Application.persistentDataPath + "/" + filename;
                break;
        }


        print("截图至cptAddr=" + cptrAddr + "; 读取路径readAddr=" + readAddr);
        Application.CaptureScreenshot(cptrAddr);

        imagePath = readAddr;

        yield return new WaitForEndOfFrame();
        // LoadImage replaces this 512×512 placeholder size with the decoded image's own size.
        var tex2 = new Texture2D(512, 512, TextureFormat.ARGB32, false);
    
        // A previous capture's texture on ShowPlane is freed before the new one replaces it.
        if (rawJPG != null) DestroyObject(ShowPlane.renderer.material.mainTexture);
        rawJPG = File.ReadAllBytes(imagePath);
        tex2.LoadImage(rawJPG);
        ShowPlane.renderer.material.mainTexture = tex2;

        GuiBf = true;
    }


    //show current screen

    private IEnumerator UploadPNG()
    {
        // ReadPixels needs the frame to be fully rendered, so the coroutine waits for the end of
        // the frame first.
        yield return new WaitForEndOfFrame();

        // The offsets scale from the reference layout. On 1920×1080: width = 520×1.613 ≈ 839,
        // height ≈ 894, x ≈ 516, and y = |894 − 1015| = 121.
        var width = Convert.ToInt32(520*ProportionW);
        var height = Convert.ToInt32(520*ProportionH);
        var x = Convert.ToInt32(320*ProportionW);
        var y = Math.Abs(height - Convert.ToInt32(590*ProportionH));


        print(x + "::" + y + "::" + width + "::" + height + "::" + ProportionW);
        // The texture and the read rect are both square with side width; height only feeds the y
        // offset.
        var tex = new Texture2D(width, width, TextureFormat.RGB24, false);
        // The rect is in screen pixels with its origin at the bottom-left.
        tex.ReadPixels(new Rect(x, y, width, width), 0, 0);
        tex.Apply();
        byte[] bytes = tex.EncodeToPNG();
        // The pixels are already encoded into bytes, so the temporary texture is destroyed to free
        // it.
        DestroyObject(tex);

        var time = DateTime.Now;
        var filename = string.Format("mygame-{0}-{1}-{2}-{3}-{4}-{5}.jpg", time.Year, time.Month, time.Day, time.Hour,
                                      time.Minute, time.Second);
        File.WriteAllBytes(Application.persistentDataPath + "/" + filename, bytes);
        imagePath = Application.persistentDataPath + "/" + filename;
        print("截图至cptAddr=" + imagePath);
        // GuiBf becomes true here, before the preview appears, so a new tap is accepted while
        // ShowPlane2 is still visible.
        GuiBf = true;

        yield return new WaitForEndOfFrame();
        var tex2 = new Texture2D(512, 512, TextureFormat.ARGB32, false);
    
        // A previous capture's texture on ShowPlane is freed before the new one replaces it.
        if (rawJPG != null) DestroyObject(ShowPlane.renderer.material.mainTexture);
        rawJPG = File.ReadAllBytes(imagePath);
        tex2.LoadImage(rawJPG);
        ShowPlane.renderer.material.mainTexture = tex2;
        ShowPlane2.renderer.material.mainTexture = tex2;
        // ShowPlane keeps the new texture, while ShowPlane2 is shown for only two seconds.
        ShowPlane2.renderer.enabled = true;
        yield return new WaitForSeconds(2);
        ShowPlane2.renderer.enabled = false;
    }

    private void OnGUI()
    {
        Color old_color = GUI.color; //保存原有颜色
        // Alpha 0 makes the full-screen button invisible while it still takes taps.
        GUI.color = new Color(1, 1, 1, 0);

        // Both flags must be true. GuiBf is cleared on a tap so that one capture runs at a time.
        if (ResponseBf && GuiBf)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
            {
                GuiBf = false;
                // The coroutine is started by its name string, so a rename of UploadPNG must also
                // change this string.
                StartCoroutine("UploadPNG");
            }
        }
    }
}
