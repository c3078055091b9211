/*
 * Shows a 截圖 button that scales with screen resolution. A click hides it and runs UploadPNG, which
 * grabs a square region of the rendered screen, saves it in the persistent data path, reads the
 * file back into a texture and puts it on ShowPlane. It also shows the texture on ShowPlane2 for
 * two seconds. GuiBf gates the button and is set again once the file is written.
 * OnSreenShotBtnClick captures through Application.CaptureScreenshot instead and shows the result
 * on ShowPlane only.
 */
using UnityEngine;
using System.Collections;

public class CameraController_scene27 : MonoBehaviour {
	//截图存储的文件夹
	string imagePath;
	public GameObject ShowPlane ;
	public GameObject ShowPlane2 ; 
	private byte[] rawJPG;
	public GameObject ResponseObj;
	public System.DateTime t1;
	public System.DateTime t2;

	public float ProportionW;
	public float ProportionH;
	public bool GuiBf = true;
	public bool ResponseBf = true;
	public float pop;
	public float baseWidth = 1190;
	public float baseHeight = 628;
	// Use this for initialization
	void Awake(){		
		// baseWidth and baseHeight are floats, so these divisions keep fractions. pop takes the
		// larger ratio: 1920x1080 gives 1.61 and 1.72, so pop is 1.72.
		ProportionW = Screen.width / baseWidth;
		ProportionH = Screen.height / baseHeight;   
		pop = (ProportionW > ProportionH)? ProportionW:ProportionH;
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private IEnumerator OnSreenShotBtnClick() {
		yield return new WaitForEndOfFrame();   //yeild 是由function暫時回傳一個值到呼叫這個function的地方，然後之後在使用StartCoroutine回到這裡繼續執行
		
		var now = System.DateTime.Now;   //得到時間
		
		string filename = string.Format("mygame-{0}-{1}-{2}-{3}-{4}-{5}.jpg", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);  //以時分秒做檔名
		string cptrAddr;
		string readAddr ;
		// The capture path and the read path are chosen per platform; only the default case gives
		// both the full persistent data path.
		switch(Application.platform){
		case RuntimePlatform.IPhonePlayer:
			cptrAddr = filename;
			readAddr = filename;
			break;
		case RuntimePlatform.Android:
			cptrAddr = filename;
			readAddr = Application.persistentDataPath + "/"+ filename;
			break;
		default:
			cptrAddr = Application.persistentDataPath + "/"+ filename; //檔案存取路徑
			readAddr = Application.persistentDataPath + "/"+ filename; //檔案存取路徑
			break;
		}
		print("截图至cptAddr=" + cptrAddr + "; 读取路径readAddr="+readAddr);
		
		Application.CaptureScreenshot(cptrAddr); //減圖路徑
		
		imagePath = readAddr;	//存取路徑
		
		yield return new WaitForEndOfFrame();
		//手机抓图路径 找file
		Texture2D tex2 = new Texture2D(512, 512, TextureFormat.ARGB32, false);   //定義tex2的記憶體大小
		// A previous capture's texture on ShowPlane is freed before the new one replaces it.
		if (rawJPG != null) Destroy(ShowPlane.renderer.material.mainTexture);
		rawJPG = System.IO.File.ReadAllBytes(imagePath);                          //讀取原始檔案
		tex2.LoadImage(rawJPG);            //加載圖片
		ShowPlane.renderer.material.mainTexture = tex2;  //第一次實驗不成功的方式，但可以看到畫面。
		GuiBf = true ;

	}
	
	private IEnumerator UploadPNG() {
		// ReadPixels reads the current render target, so it must run after the frame has finished
		// rendering.
		yield return new WaitForEndOfFrame();
		
		// On a 1190x628 screen both ratios are 1: width and height are 520, x is 320 and y is |520
		// - 590| = 70. At twice that size every value doubles to 1040, 1040, 640 and 140.
		int width = System.Convert.ToInt32 (520*ProportionW);
		int height = System.Convert.ToInt32 (520*ProportionH);
		int x = System.Convert.ToInt32 (320*ProportionW);
		int y =System.Math.Abs( height - System.Convert.ToInt32 (590*ProportionH));
		print(x+"::"+y+"::"+width+"::"+height+"::"+ProportionW);
		// The texture and the read rectangle are both width by width, so height only feeds y.
		Texture2D tex = new Texture2D(width, width, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(x, y, width, width), 0, 0);
		tex.Apply();
		
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		var now = System.DateTime.Now;
		
		// 以当前时间作为文件名称
		string filename = string.Format("mygame-{0}-{1}-{2}-{3}-{4}-{5}.jpg", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
		System.IO.File.WriteAllBytes(Application.persistentDataPath + "/"+ filename, bytes);
		imagePath = Application.persistentDataPath + "/"+ filename;
		print("截图至cptAddr=" + imagePath);
		// The button comes back once the file is saved, before the preview has loaded.
		GuiBf = true ;
		yield return new WaitForEndOfFrame();
		
		Texture2D tex2 = new Texture2D(512, 512, TextureFormat.ARGB32, false);   //定義tex2的記憶體大小
		// A previous capture's texture on ShowPlane is freed before the new one replaces it.
		if (rawJPG != null) Destroy(ShowPlane.renderer.material.mainTexture);
		rawJPG = System.IO.File.ReadAllBytes(imagePath);      //讀取原始檔案
		tex2.LoadImage(rawJPG);                            //加載圖片
		ShowPlane.renderer.material.mainTexture = tex2; 
		ShowPlane2.renderer.material.mainTexture = tex2;  //第一次實驗不成功的方式，但可以看到畫面。
		ShowPlane2.renderer.enabled = true ;
		// ShowPlane2 stays visible for two seconds, then hides, while ShowPlane keeps the texture.
		yield return new WaitForSeconds(2);
		
		ShowPlane2.renderer.enabled = false ;
		
	}
	void OnGUI() {
		if(ResponseBf == true){
		// The button draws only while both ResponseBf and GuiBf are true. Clearing GuiBf at once
		// stops a second click from starting another capture while one is running.
		if(GuiBf==true&& GUI.Button (new Rect (10 ,30  ,100*pop ,80*pop), "截圖")) {
			
			GuiBf = false;
			StartCoroutine("UploadPNG");	//呼叫function
			}
     }
	}
}
