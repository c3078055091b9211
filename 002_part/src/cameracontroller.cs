/*
 * Captures the screen on a press and shows it on ShowPlane. Start fetches each Animation_player's
 * Animation_Controller and derives the scale pop. Update starts the capture only while GuiBf is
 * true, which stops captures from overlapping. The coroutine writes the frame's PNG bytes to a
 * timestamped file, reads that file back into ShowPlane's texture, then calls Status(2) on every
 * controller.
 */
using UnityEngine;

using System.Collections;
using System.IO;

public class cameracontroller : MonoBehaviour {
    string imagePath;
    public GameObject ShowPlane;
    public bool GuiBf = true;
    private  byte[] rawJPG;
    public GameObject[] Animation_player = new GameObject[2];
    public Animation_Controller[] AC = new Animation_Controller[2];

    //书籍原始宽度
    public float baseWidth=1190;
    //书籍原始高度
    public float baseHeight=628;
    //最终缩放比例
    public float pop;
    //w宽度缩放比例
    public float ProportionW;
    //h高度缩放比例
    public float ProportionH;
    // Use this for initialization
    void Start() {

        //初始化设置为可见
        GuiBf = true;
       

        // The loop runs over AC.Length but indexes Animation_player, so Animation_player needs at
        // least as many entries as AC.
        for (int i = 0; AC.Length > i; i++)
        {
            AC[i] = Animation_player[i].GetComponent("Animation_Controller") as Animation_Controller;
        }
        
        ProportionW = Screen.width / baseWidth;
        ProportionH = Screen.height / baseHeight;

        // pop takes the larger ratio: a 1920x1080 screen gives 1920/1190 ≈ 1.61 and 1080/628 ≈
        // 1.72, so pop ≈ 1.72.
        if (ProportionW > ProportionH)
        {
            pop = ProportionW;
        }
        else
        {
            pop = ProportionH;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            if (GuiBf == true)
            {
                GuiBf = false;
                StartCoroutine("OnSreenShotBtnClick");
            }
        }
	}
    IEnumerator OnSreenShotBtnClick()
    {
        // 等待画面绘制完成，注意，这是协同方法！ 
        yield return new WaitForEndOfFrame();

        // 创建一张纹理图，读取屏幕图像，然后将图片保存成png格式，最后释放资源 
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        byte[] bytes = tex.EncodeToPNG();
        DestroyObject(tex);

        #region 保存路径
        // 保存成JPG文件，文件以当前时间来标记 
        System.DateTime date = System.DateTime.Now;
        // Names have one-second resolution, so two captures within the same second write the same
        // file and the later one replaces it.
        string filename = string.Format("mygame-{0}-{1}-{2}-{3}-{4}-{5}.jpg", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        File.WriteAllBytes(Application.persistentDataPath + "/" + filename, bytes);
        imagePath = Application.persistentDataPath + "/" + filename;
        #endregion

        print("截图至cptAddr=" + imagePath);

        //截图后标志设置为可点击模式
        GuiBf = true;


        //等待实际图像保存，因为是协同方法，所以等待图像生成之后再进行后面的方法。
        yield return new WaitForEndOfFrame();

        //创建纹理存储2d贴图
        Texture2D tex2 = new Texture2D(512, 512, TextureFormat.RGB565, false); 

        //初始化rawJPG byte数组
        // A previous capture's texture on ShowPlane is freed before the new one replaces it.
        if (rawJPG != null) DestroyObject(ShowPlane.renderer.material.mainTexture);
        rawJPG = File.ReadAllBytes(imagePath);  

        //从jpg流中创建一个Texture并返回，纹理的大小会根据jpg尺寸大小自动设置Texture的尺寸。
        tex2.LoadImage(rawJPG);

        //将加载的截图资源赋予特定平面
        ShowPlane.renderer.material.mainTexture = tex2;

        //截图显示动画
        for (int i = 0; AC.Length > i; i++)
        {
            // Each AC entry must be non-null here; Status(2) plays that controller's
            // Animations[1], after which it returns to its first clip.
            AC[i].Status(2);
        }

    }
    void OnGUI()
    {
    }
}
