/*
 * Lets the user rub away a texture on a mesh. While the left button is held, a ray from the camera
 * finds the texel under the pointer, and a square of texels around it is made fully transparent.
 * Each cleared texel is marked in pic_pixe, so it is counted only once. Pressing END sums those
 * marks, and if enough texels are cleared it sends status 2 to every Animation_Controller
 * collected from Animation_player in Start.
 */
using UnityEngine;
using System.Collections;

public class Eraser : MonoBehaviour {
	private float test = 0;
	private int cout = 0;
		
	public int overCout = 30;
    /// <summary>
    /// Holds 1 for each cleared texel and 0 otherwise. It is indexed by texture pixel coordinates,
    /// so it must be at least as large as the texture being erased.
    /// </summary>
    public int[,] pic_pixe;
    public int pic_pixeX_lenght=64;
	public int pic_pixey_lenght=64;
	public int pixeQty;
	public GameObject[] Animation_player;
	public Animation_Controller[] AC;
	public Camera  camera;
	public int range =10;
	public float screenW = 1024;
	public float Proportion;
	public float Proportion1;
	void Start () {
		pic_pixe = new int[pic_pixeX_lenght,pic_pixey_lenght];
		
		AC = new Animation_Controller[Animation_player.Length];
		for(int i=0;i<Animation_player.Length;i++){
			AC[i] = Animation_player[i].GetComponent("Animation_Controller") as Animation_Controller;
		}

		// Brush scale for screens narrower than screenW, clamped to at least 1. A 512-pixel-wide
		// screen gives 2, so the brush half-width is 10 texels. A 2048-pixel screen clamps to 1.
		Proportion = screenW/Screen.width;
		
		if(Proportion<1){
			Proportion = 1;
		}
		
		// Scales the END button with screen width. A 2048-pixel screen gives 2, so the button is
		// 200 by 160.
		Proportion1 = Screen.width/screenW;
	
	}
	
	void Update () {
		if (Input.GetMouseButton(0)) {
			RaycastHit hit;
			if  (Physics.Raycast (camera.ScreenPointToRay(Input.mousePosition), out hit)) {
				
				Renderer renderer = hit.collider.renderer;
				MeshCollider meshCollider = hit.collider as  MeshCollider;
				if (renderer == null || renderer.sharedMaterial == null || renderer.sharedMaterial.mainTexture == null || meshCollider == null){
					return;
				}
				
				Texture2D tex = renderer.material.mainTexture as Texture2D;
				Vector2 pixelUV = hit.textureCoord;
				pixelUV.x *=  tex.width;
				pixelUV.y *=  tex.height;
				int pixePx = (int)pixelUV.x;
				int pixePy = (int)pixelUV.y;
				// The brush covers pixePx-5P up to pixePx+5P-1 on each axis, where P is Proportion
				// cut to an int. With P = 1 that is a 10 by 10 square. A Proportion of 1.5 still
				// gives P = 1.
				for(int x= pixePx-5*(int)(Proportion);x<pixePx+5*(int)(Proportion);x++){
					
					for(int y= pixePy-5*(int)(Proportion);y<pixePy+5*(int)(Proportion);y++){
						
						// Texels already marked are skipped, so repeated rubbing does not raise
						// the count.
						if(tex.width>x && tex.height>y && x>=0 && y>=0 && pic_pixe[x,y]==0){
							tex.SetPixel(x,y,Color.clear);
							pic_pixe[x,y] = 1;
						}	
						
					}
				}
				
				// One Apply per frame uploads all the SetPixel changes made in the loops above.
				tex.Apply();			
			}
		}
	}
	
	void OnGUI(){
		if(GUI.Button(new Rect(10,40,100*Proportion1,80*Proportion1), "END")){
			End();
		}	
	}
	
	
	void End(){
		pixeQty = 0;
		for(int x=0;x<pic_pixeX_lenght;x++){
			
			for(int y=0;y<pic_pixey_lenght;y++){
				pixeQty = pixeQty +
						(pic_pixe[x,y]);
			}
		}
		// With the defaults (64 by 64, range 10), more than 54 × 54 = 2916 of the 4096 cells must
		// be marked.
		if(pixeQty>(pic_pixeX_lenght-range)*(pic_pixey_lenght-range)){
			for(int i=0;i<AC.Length;i++){				
				AC[i].Status(2);
			}
		}
	}
		
	IEnumerator OnReset(){
		yield return new WaitForSeconds(2);
        Application.LoadLevel(0);
	}
}
