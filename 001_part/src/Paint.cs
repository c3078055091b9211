/*
 * Lets the user paint onto the textures of a mesh under the mouse, using thumbnails picked from an
 * on-screen palette. Start checks objectToBePainted and takes its material's main texture as the
 * colour target. OnGUI scales the immediate-mode GUI to a reference resolution, and DrawGUI shows
 * a scrolling thumbnail list for the one active mode, storing the index that gets clicked. Each
 * frame, while the left button is held, Update raycasts from the cursor, turns the hit UV into
 * pixel coordinates, and blends the selected brush's alpha into the target map through a
 * PaintBrush method, which writes through SetPixelsInside and then applies the texture. The static
 * toggles are the shared state that chooses which maps get painted, and proceed gates all
 * painting.
 */
using UnityEngine;
/// <summary>
/// Unity adds each listed component when Paint is added to a GameObject, and keeps it from being
/// removed while Paint is there.
/// </summary>
[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (CameraFreeMovement))]
[RequireComponent (typeof (ColourPicker))]
[RequireComponent (typeof (ModeToolbar))]
[AddComponentMenu ("Virtual Painter/Paint")]
[System.Serializable]
public class Paint : MonoBehaviour {
	public GUISkin   myGUI;
	public GameObject     objectToBePainted;
	public GameObject objectPlayAnimation;

	/// <summary>
	/// Start sets this to true only once the target has a renderer, a material and a main texture.
	/// Update paints nothing while it is false.
	/// </summary>
	[HideInInspector]
	public bool proceed;
	/// <summary>
	/// These are the textures being painted. baseTexture_Tex comes from objectToBePainted in Start,
	/// and each of the other five is replaced by every successful Detect call with the matching map
	/// of whatever object was hit.
	/// </summary>
	[HideInInspector]
	public Texture2D baseTexture_Tex;
	[HideInInspector]
	public Texture2D baseTexture_Bmp;
	[HideInInspector]
	public Texture2D baseTexture_Par;
	[HideInInspector]
	public Texture2D baseTexture_Spec;
	[HideInInspector]
	public Texture2D baseTexture_Illu;
	[HideInInspector]
	public Texture2D baseTexture_Detail;

	/// <summary>
	/// DrawGUI shows these arrays as palettes. The entry at each count_ index is the source sampled
	/// when painting the matching map, and brushTexture supplies the brush shape through its alpha
	/// channel.
	/// </summary>
	public Texture2D[] brushTexture;
	public Texture2D[] paintTexture;
	public Texture2D[] paintBump;
	public Texture2D[] paintParallax;
	public Texture2D[] paintSpecular;
	public Texture2D[] paintIllumination;
	public Texture2D[] paintDetail;

	/// <summary>
	/// These are static, so every Paint instance shares one set of mode flags, which are set from
	/// outside this class. DrawGUI shows a palette only when exactly one flag is true, while Update
	/// paints every map whose flag is true.
	/// </summary>
	[System.NonSerialized]
	public static bool toggle_Brush;
	[System.NonSerialized]
	public static bool toggle_Tex;
	[System.NonSerialized]
	public static bool toggle_Col;
	[System.NonSerialized]
	public static bool toggle_Bmp;
	[System.NonSerialized]
	public static bool toggle_Par;
	[System.NonSerialized]
	public static bool toggle_Spec;
	[System.NonSerialized]
	public static bool toggle_Illu;
	[System.NonSerialized]
	public static bool toggle_Detail;
	[System.NonSerialized]
	public static bool toggle_Erase_Tex;
	
	/// <summary>
	/// Each buffer holds brush width times brush height blended colours, filled row by row by the
	/// PaintBrush methods. Update reallocates them so their size follows the selected brush.
	/// </summary>
	private Color[] brushUV_Tex;
	private Color[] brushUV_Col;
	private Color[] brushUV_Bmp;
	private Color[] brushUV_Par;
	private Color[] brushUV_Spec;
	private Color[] brushUV_Detail;
	private Color[] brushUV_Illu;
	/// <summary>
	/// This is the write position into the current brushUV buffer. Each PaintBrush method advances
	/// it once per brush pixel and resets it to 0 after its loops, so the next stroke starts at the
	/// start of its buffer.
	/// </summary>
	private int i;

	/// <summary>
	/// This is the fraction of paint a fully opaque brush pixel lays down per frame. With alpha 1,
	/// each frame mixes 10% paint into 90% of the existing colour, so colour builds up while the
	/// button is held.
	/// </summary>
	private float brushOpacity            = 0.10f;

	/// <summary>
	/// These are the pixel coordinates of the last hit, kept per map because each map can have its
	/// own size. PaintBrushCol and erasing reuse pixelUV_Tex.
	/// </summary>
	private Vector2 pixelUV_Tex;
	private System.Object      pixelUV_Col;
	private Vector2 pixelUV_Bmp;
	private Vector2 pixelUV_Par;
	private Vector2 pixelUV_Spec;
	private Vector2 pixelUV_Detail;
	private Vector2 pixelUV_Illu;

	/// <summary>
	/// These are the selected palette indices, set by the CreateButtonFor methods. They stay 0
	/// until a button is clicked, so the first entry of each palette is used by default.
	/// </summary>
	private int count_Brush;
	private int count_Tex;
	private int count_Bmp;
	private int count_Par;
	private int count_Spec;
	private int count_Illu;
	private int count_Detail;

	/// <summary>
	/// This is the reference resolution, copied from ColourPicker in Start. All GUI rectangles are
	/// laid out in this space, and OnGUI scales them to the real screen.
	/// </summary>
	[HideInInspector]
	public float originalWidth;
	[HideInInspector]
	public float originalHeight;
	[HideInInspector]
	public int temp;
	/// <summary>
	/// This is the vertical distance between palette buttons; with buttons 100 high it leaves a
	/// 15-unit gap.
	/// </summary>
	[HideInInspector]
	public float spacing                    = 115;
	/// <summary>
	/// One scroll offset is shared by every palette, so switching mode keeps the offset of the list
	/// shown before.
	/// </summary>
	[HideInInspector]
	public Vector2 scrollPosition           = Vector2.zero;

	/// <summary>
	/// This is the per-axis factor from the reference resolution to the screen, rebuilt on every
	/// OnGUI call.
	/// </summary>
	Vector3 scale;
	public float proportion;

	public virtual void Start () {
		originalWidth  = ColourPicker.originalWidth;
		originalHeight = ColourPicker.originalHeight; 
		// When no object is assigned, only a message is printed and proceed is left as it was.
		if ( objectToBePainted == null )
		print("No GameObject has been assigned to the \"Object to Be Painted\" field");
		else if ( objectToBePainted.renderer == null ) {
			print("The Object That You Wanted To Paint On Does Not Have A Renderer. Please Add One.");
			proceed = false; 
		}
		else if ( objectToBePainted.renderer.sharedMaterial == null ) {
			print("The Object That You Wanted To Paint On Does Not Have A Material. Please Add One.");
			proceed = false; 
		}
		else {
			// A RaycastHit fills in texture coordinates only for a MeshCollider. Any other
			// collider is therefore disabled and a MeshCollider is added, while an existing
			// MeshCollider is left alone.
			if      (  objectToBePainted.collider != null && !objectToBePainted.GetComponent(typeof(MeshCollider))) {
				objectToBePainted.collider.enabled = false;
				objectToBePainted.AddComponent(typeof(MeshCollider));
			}
			else if ( objectToBePainted.collider == null && !objectToBePainted.GetComponent(typeof(MeshCollider)) ) {
				objectToBePainted.AddComponent(typeof(MeshCollider));
			}
			if (objectToBePainted.renderer.sharedMaterial.mainTexture != null) {
				// The cast throws if the main texture is not a Texture2D. This is the shared
				// material's texture, so strokes change the texture object itself and every
				// material using it shows them. GetPixel and SetPixels also need the texture to be
				// readable.
				baseTexture_Tex = (Texture2D) objectToBePainted.renderer.sharedMaterial.mainTexture;
				proceed = true;
			}
			else if (objectToBePainted.renderer.sharedMaterial.mainTexture == null) {
				print("The Object That You Wanted To Paint On Does Not Have A Main Texture Applied. Please Add One.");
				proceed = false;
			}
		}
	}
	public virtual void OnGUI() {
		if ( myGUI != null )
			GUI.skin = myGUI;
		// Example: a 1920 by 1080 screen with a 1280 by 720 reference gives a scale of 1.5 on both
		// axes, so a rectangle placed at x 640 is drawn at 960.
		proportion   = Screen.width / originalWidth;
		scale.x      = Screen.width  / originalWidth; 
		scale.y      = Screen.height / originalHeight;
		scale.z      = 1;
		// The previous matrix is saved and put back after DrawGUI, so GUI drawn later keeps its
		// own matrix instead of this scaling.
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		DrawGUI();
		GUI.matrix = svMat;
	}
	public virtual void CreateButtonForTex ( float index, Texture2D pic ) {
		// Buttons are 100 high and placed spacing (115) apart, so button n starts at n * 115 + 5.
		// index is passed as a float but cast back to int to store the selection.
		if ( GUI.Button (new Rect (0,index*spacing+5,100,100), pic) ) 
			count_Tex = (int) index;
	}
	/// <summary>
	/// This uses the same layout as CreateButtonForTex. A click selects the brush shape used by
	/// every PaintBrush call.
	/// </summary>
	public virtual void CreateButtonForBrush ( float index, Texture2D pic ) {
		if ( GUI.Button (new Rect (0,index*spacing+5,100,100), pic) ) 
			count_Brush = (int) index;
	}
	/// <summary>
	/// Like the other CreateButtonFor methods, this only records the index; the next Update reads
	/// it when painting.
	/// </summary>
	public virtual void CreateButtonForBmp ( float index, Texture2D pic ) {
		if ( GUI.Button (new Rect (0,index*spacing+5,100,100), pic) ) 
			count_Bmp = (int) index;
	}
	public virtual void CreateButtonForPar ( float index, Texture2D pic ) {
		if ( GUI.Button (new Rect (0,index*spacing+5,100,100), pic) ) 
			count_Par = (int) index;
	}
	public virtual void CreateButtonForIllu ( float index, Texture2D pic ) {
		if ( GUI.Button (new Rect (0,index*spacing+5,100,100), pic) ) 
			count_Illu = (int) index;
	}
	public virtual void CreateButtonForSpec ( float index, Texture2D pic ) {
		if ( GUI.Button (new Rect (0,index*spacing+5,100,100), pic) ) 
			count_Spec = (int) index;
	}
	public virtual void CreateButtonForDetail ( float index, Texture2D pic ) {
		if ( GUI.Button (new Rect (0,index*spacing+5,100,100), pic) ) 
			count_Detail = (int) index;
	}
	public virtual void DrawGUI() {	
		// Each map type has the same pair of branches: a scrolling thumbnail list when its palette
		// has entries, or a small placeholder box when it is empty. Either one is drawn only when
		// its own toggle is the single true flag, so with two flags on, no palette appears.
		if (paintTexture.Length != 0) {
			if (toggle_Brush == false && toggle_Tex == true && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				// This is the background box on the right edge of the reference area, 110 wide and
				// 600 high, with the scroll view just inside it.
				GUI.Box(new Rect(originalWidth-110,0,110,600), string.Empty);
				// The content height is Length times 100 plus 150; for 4 textures that is 550,
				// under the 600-high view, so no scrolling is needed.
				scrollPosition = GUI.BeginScrollView(new Rect(originalWidth-105,0,125,600), 
				                                     scrollPosition,new Rect (0,0,0,paintTexture.Length*100+150));
				
				// The loop index is also the button slot, so entry n is drawn at n * spacing + 5
				// inside the scroll content.
				for ( int index = 0; index < paintTexture.Length; index++ ) {
					CreateButtonForTex(index,paintTexture[index]);
				}
				GUI.EndScrollView();
			}
		}
		else if (paintTexture.Length <= 0){
			if (toggle_Brush == false && toggle_Tex == true && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,110), "\nNO TEXTURE\nASSIGNED");
			}
		}

		if (brushTexture.Length != 0) {
			if (toggle_Brush == true && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,600), string.Empty);
				scrollPosition = GUI.BeginScrollView(new Rect(originalWidth-105,0,125,600), 
				                                     scrollPosition,new Rect (0,0,0,brushTexture.Length*100+150));
				
				for ( int index = 0; index < brushTexture.Length; index++ ) {
					CreateButtonForBrush(index,brushTexture[index]);
				}
				GUI.EndScrollView();
			}
		}
		else if (brushTexture.Length <= 0){
			if (toggle_Brush == true && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,110), "\nNO BRUSHES\nASSIGNED");
			}
		}
		
		if (paintBump.Length != 0) {
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == true && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,600), string.Empty);
				scrollPosition = GUI.BeginScrollView(new Rect(originalWidth-105,0,125,600), 
				                                     scrollPosition,new Rect (0,0,0,paintBump.Length*100+150));
				
				for ( int index = 0; index < paintBump.Length; index++ ) {
					CreateButtonForBmp(index,paintBump[index]);
				}
				GUI.EndScrollView();
			}
		}
		else if (paintBump.Length <= 0){
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == true && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,110), "NO\nBUMP MAP\nASSIGNED");
			}
		}
		
		if (paintParallax.Length != 0) {
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == true && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,600), string.Empty);
				scrollPosition = GUI.BeginScrollView(new Rect(originalWidth-105,0,125,600), 
				                                     scrollPosition,new Rect (0,0,0,paintParallax.Length*100+150));
				
				for ( int index = 0; index < paintParallax.Length; index++ ) {
					CreateButtonForPar(index,paintParallax[index]);
				}
				GUI.EndScrollView();
			}
		}
		else if (paintParallax.Length <= 0){
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == true && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,110), "NO\nPARALLAX\nMAP\nASSIGNED");
			}
		}
		
		if (paintSpecular.Length != 0) {
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == true && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,600), string.Empty);
				scrollPosition = GUI.BeginScrollView(new Rect(originalWidth-105,0,125,600), 
				                                     scrollPosition,new Rect (0,0,0,paintSpecular.Length*100+150));
				
				for ( int index = 0; index < paintSpecular.Length; index++ ) {
					CreateButtonForSpec(index,paintSpecular[index]);
				}
				GUI.EndScrollView();
			}
		}
		else if (paintSpecular.Length <= 0){
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == true && 
				toggle_Illu == false && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,110), "NO\nSPECULAR\nMAP\nASSIGNED");
			}
		}
		
		if (paintIllumination.Length != 0) {
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == true && toggle_Detail == false && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,600), string.Empty);
				scrollPosition = GUI.BeginScrollView(new Rect(originalWidth-105,0,125,600), 
				                                     scrollPosition,new Rect (0,0,0,paintIllumination.Length*100+150));
				
				for ( int index = 0; index < paintIllumination.Length; index++ ) {
					CreateButtonForIllu(index,paintIllumination[index]);
				}
				GUI.EndScrollView();
			}
		}
		else if (paintIllumination.Length <= 0){
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == true && toggle_Detail == false && toggle_Erase_Tex == false) {
				// Unlike the other placeholders, this box is 125 wide and starts 125 from the
				// right edge.
				GUI.Box(new Rect(originalWidth-125,0,125,110), "NO\nILLUMINATION\nMAP\nASSIGNED");
			}
		}
		
		if (paintDetail.Length != 0) {
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == true && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,600), string.Empty);
				scrollPosition = GUI.BeginScrollView(new Rect(originalWidth-105,0,125,600), 
				                                     scrollPosition,new Rect (0,0,0,paintDetail.Length*100+150));
				
				for ( int index = 0; index < paintDetail.Length; index++ ) {
					CreateButtonForDetail(index,paintDetail[index]);
				}
				GUI.EndScrollView();
			}
		}
		else if (paintDetail.Length <= 0){
			if (toggle_Brush == false && toggle_Tex == false && toggle_Col == false && 
				toggle_Bmp == false && toggle_Par == false && toggle_Spec == false && 
				toggle_Illu == false && toggle_Detail == true && toggle_Erase_Tex == false) {
				GUI.Box(new Rect(originalWidth-110,0,110,110), "NO\nDETAIL\nMAP\nASSIGNED");
			}
		}

		// This button is drawn in every mode, with its left edge at half the reference width. A
		// click plays the default animation on objectPlayAnimation.
		if ( GUI.Button (new Rect(originalWidth/2, originalHeight-50,80,50), "Play") )
			objectPlayAnimation.animation.Play();
	}
	public virtual void Update () {
		// Nothing is painted until Start has checked the target, and an empty brush list leaves no
		// shape to paint with.
		if ( !proceed )
			return;
		if ( brushTexture.Length == 0 )
			return;
		
		// The seven buffers are rebuilt every frame at the selected brush's pixel count; for
		// example, a 32 by 32 brush gives 1024 entries, matching the width * height entries each
		// PaintBrush method writes.
		brushUV_Tex    = new Color[brushTexture[count_Brush].width * brushTexture[count_Brush].height];
		brushUV_Col    = new Color[brushTexture[count_Brush].width * brushTexture[count_Brush].height];
		brushUV_Bmp    = new Color[brushTexture[count_Brush].width * brushTexture[count_Brush].height];
		brushUV_Par    = new Color[brushTexture[count_Brush].width * brushTexture[count_Brush].height];
		brushUV_Spec   = new Color[brushTexture[count_Brush].width * brushTexture[count_Brush].height];
		brushUV_Illu   = new Color[brushTexture[count_Brush].width * brushTexture[count_Brush].height];
		brushUV_Detail = new Color[brushTexture[count_Brush].width * brushTexture[count_Brush].height];

		// Each mode is checked on its own, so several maps can be painted in one frame, each with
		// its own raycast. Colour mode needs no palette because its colour comes from
		// ColourPicker.colour. Hit coordinates are cut down to whole pixels.
		if ( toggle_Tex && paintTexture.Length > 0 && DetectPaintableTex() )
			PaintBrushTex  ( (int) pixelUV_Tex.x, (int) pixelUV_Tex.y , brushTexture[count_Brush] );
		if ( toggle_Col && DetectPaintableTex() )
			PaintBrushCol  ( (int) pixelUV_Tex.x, (int) pixelUV_Tex.y , brushTexture[count_Brush] );
		if ( toggle_Bmp && paintBump.Length > 0 && DetectPaintableBmp() )
			PaintBrushBmp  ( (int) pixelUV_Bmp.x, (int) pixelUV_Bmp.y , brushTexture[count_Brush] );
		if ( toggle_Par && paintParallax.Length > 0 && DetectPaintablePar() )
			PaintBrushPar  ( (int) pixelUV_Par.x, (int) pixelUV_Par.y , brushTexture[count_Brush] );
		if ( toggle_Spec && paintSpecular.Length > 0 && DetectPaintableSpec() )
			PaintBrushSpec ( (int) pixelUV_Spec.x, (int) pixelUV_Spec.y , brushTexture[count_Brush] );
		if ( toggle_Illu && paintIllumination.Length > 0 && DetectPaintableIllu() )
			PaintBrushIllu ( (int) pixelUV_Illu.x, (int) pixelUV_Illu.y , brushTexture[count_Brush] );
		if ( toggle_Detail && paintDetail.Length > 0 && DetectPaintableDetail() )
			PaintBrushDetail ( (int) pixelUV_Detail.x, (int) pixelUV_Detail.y , brushTexture[count_Brush] );
		// Erasing is colour painting with white. The picked colour is put back afterwards, so a
		// later colour stroke paints that colour again.
		if ( toggle_Erase_Tex && DetectPaintableTex() ) {
			Color picked = ColourPicker.colour;
			ColourPicker.colour = Color.white;
			PaintBrushCol  ( (int) pixelUV_Tex.x, (int) pixelUV_Tex.y , brushTexture[count_Brush] );
			ColourPicker.colour = picked;
		}
	}
	/// <summary>
	/// Encodes the texture as PNG and writes it to fileName under Application.dataPath.
	/// FileMode.Create replaces any file with that name, and since fileName is joined as text, any
	/// folder it names must already exist.
	/// </summary>
	public virtual void SaveTextureToFile(Texture2D texture,System.Object fileName) {
		byte[] bytes           = texture.EncodeToPNG();
		System.IO.FileStream stream       = System.IO.File.Open(Application.dataPath + "/" + fileName, System.IO.FileMode.Create);
		System.IO.BinaryWriter writer     = new System.IO.BinaryWriter(stream);
		writer.Write(bytes);
		stream.Close();
	}
	public virtual bool DetectPaintableTex() {
		// Painting happens only while the left mouse button is held, so this returns false on any
		// frame without it.
		if ( Input.GetMouseButton(0) ) {
			RaycastHit hit;
			Ray ray = Camera.mainCamera.ScreenPointToRay (Input.mousePosition);
			// The ray has unlimited length, and only the nearest collider it hits is examined.
			if ( Physics.Raycast (ray, out hit, Mathf.Infinity) ) {
				print ("1");
				Debug.DrawLine(ray.origin,hit.point);
				// Only a hit on objectToBePainted, whose texture baseTexture_Tex was set in Start,
				// returns coordinates; any other collider is ignored.
				if ( baseTexture_Tex != null && hit.collider.gameObject == objectToBePainted ) {
					// textureCoord runs from 0 to 1 across the texture, so scaling by the
					// texture's size gives pixels; for example, (0.25, 0.5) on a 512 by 256
					// texture becomes (128, 128).
					pixelUV_Tex          =  hit.textureCoord;
					pixelUV_Tex.x       *=  baseTexture_Tex.width;
					pixelUV_Tex.y       *=  baseTexture_Tex.height;
					return true;
				}
			}
		}
		return false;
	}
	public virtual bool DetectPaintableBmp() {
		if ( Input.GetMouseButton(0) ) {
			RaycastHit hit;
			if ( Physics.Raycast (Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit) ) {
				print ("2");
				// These methods read the map from the hit object's own shared material, so they
				// paint whatever mesh is under the cursor and not only objectToBePainted. The hit
				// object needs a renderer with a material, or it is ignored.
				Renderer renderer     =  hit.collider.renderer;
				if ( renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.GetTexture( "_BumpMap" ) != null ) {
					// The field is replaced on every hit, so a later PaintBrushBmp writes to the
					// map of the object hit this frame. The cast throws if that map is not a
					// Texture2D.
					baseTexture_Bmp   = (Texture2D) renderer.sharedMaterial.GetTexture( "_BumpMap" );
					pixelUV_Bmp          =  hit.textureCoord;
					pixelUV_Bmp.x       *=  baseTexture_Bmp.width;
					pixelUV_Bmp.y       *=  baseTexture_Bmp.height;
					return true;
				}
			}
		}
		return false;
	}
	public virtual bool DetectPaintablePar() {
		// This takes the same steps as DetectPaintableBmp, using the material's _ParallaxMap
		// texture.
		if ( Input.GetMouseButton(0) ) {
			RaycastHit hit;
			if ( Physics.Raycast (Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit) ) {
				print ("3");
				Renderer renderer     =  hit.collider.renderer;
				if ( renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.GetTexture( "_ParallaxMap" ) != null ) {
					baseTexture_Par   = (Texture2D) renderer.sharedMaterial.GetTexture( "_ParallaxMap" );
					pixelUV_Par          =  hit.textureCoord;
					pixelUV_Par.x       *=  baseTexture_Par.width;
					pixelUV_Par.y       *=  baseTexture_Par.height;
					return true;
				}
			}
		}
		return false;
	}
	public virtual bool DetectPaintableSpec() {
		// This takes the same steps as DetectPaintableBmp, using the material's _Spec texture.
		if ( Input.GetMouseButton(0) ) {
			RaycastHit hit;
			if ( Physics.Raycast (Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit) ) {
				print ("4");
				Renderer renderer     =  hit.collider.renderer;
				if ( renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.GetTexture( "_Spec" ) != null ) {
					baseTexture_Spec   = (Texture2D) renderer.sharedMaterial.GetTexture( "_Spec" );
					pixelUV_Spec          =  hit.textureCoord;
					pixelUV_Spec.x       *=  baseTexture_Spec.width;
					pixelUV_Spec.y       *=  baseTexture_Spec.height;
					return true;
				}
			}
		}
		return false;
	}
	public virtual bool DetectPaintableIllu() {
		// This takes the same steps as DetectPaintableBmp, using the material's _Illum texture.
		if ( Input.GetMouseButton(0) ) {
			RaycastHit hit;
			if ( Physics.Raycast (Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit) ) {
				print ("5");
				Renderer renderer     =  hit.collider.renderer;
				if ( renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.GetTexture( "_Illum" ) != null ) {
					baseTexture_Illu   = (Texture2D) renderer.sharedMaterial.GetTexture( "_Illum" );
					pixelUV_Illu          =  hit.textureCoord;
					pixelUV_Illu.x       *=  baseTexture_Illu.width;
					pixelUV_Illu.y       *=  baseTexture_Illu.height;
					return true;
				}
			}
		}
		return false;
	}
	public virtual bool DetectPaintableDetail() {
		// This takes the same steps as DetectPaintableBmp, using the material's _Detail texture.
		if ( Input.GetMouseButton(0) ) {
			RaycastHit hit;
			if ( Physics.Raycast (Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit) ) {
				print ("6");
				Renderer renderer     =  hit.collider.renderer;
				if ( renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.GetTexture( "_Detail" ) != null ) {
					baseTexture_Detail   = (Texture2D) renderer.sharedMaterial.GetTexture( "_Detail" );
					pixelUV_Detail          =  hit.textureCoord;
					pixelUV_Detail.x       *=  baseTexture_Detail.width;
					pixelUV_Detail.y       *=  baseTexture_Detail.height;
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Blends the selected paint texture into baseTexture_Tex under a brush centred on (x, y). Each
	/// brush pixel gives paint * a * brushOpacity + base * (1 - a * brushOpacity), where a is the
	/// brush's alpha; with a = 1, a base value of 0.8 and a paint value of 0 give 0.72. Brush
	/// pixels with alpha 0 leave the base unchanged.
	/// </summary>
	public virtual void PaintBrushTex ( int x, int y, Texture2D texture ) {
		// The outer loop walks y and the inner loop walks x, so the buffer fills in the row order
		// that SetPixels expects.
		for ( int column = 0; column < texture.height; column++ ) {
			for ( int row = 0; row < texture.width; row++ ) {
				// The paint texture is sampled at the same pixel position as the base, not at the
				// brush pixel, so its pattern stays fixed to the base texture instead of moving
				// with the brush. Reads outside either texture follow that texture's wrap mode.
				brushUV_Tex[i] = paintTexture[count_Tex].GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					             texture.GetPixel(row,column).a * 
					             brushOpacity + 
					             baseTexture_Tex.GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					             (1 - (texture.GetPixel(row,column).a * brushOpacity));
				i++;
			}
		}
		// Resetting the shared counter here lets the next stroke start writing at index 0.
		i = 0;
		// Subtracting half the brush size centres the brush: a 32-wide brush at x 100 covers
		// pixels 84 to 115.
		SetPixelsInside( baseTexture_Tex, x - (texture.width/2),
		                 y - (texture.height/2),
		                       texture.width,
		                       texture.height,
		                       brushUV_Tex );
		// Apply uploads the changed pixels so the stroke becomes visible; until then SetPixels has
		// only changed the CPU copy.
		baseTexture_Tex.Apply();
	}
	// Writes the part of a blockWidth by blockHeight block at (x, y) that lies inside target, so a
	// brush at the texture's edge paints up to the edge instead of writing out of bounds.
	public virtual void SetPixelsInside ( Texture2D target, int x, int y, int blockWidth, int blockHeight, Color[] colors ) {
		// Example: a 32 by 32 block at (-6, 250) on a 256 by 256 texture gives left 0, bottom 250,
		// width 26 and height 6.
		int left = System.Math.Max(x, 0), bottom = System.Math.Max(y, 0);
		int width = System.Math.Min(x + blockWidth, target.width) - left, height = System.Math.Min(y + blockHeight, target.height) - bottom;
		// A block lying wholly outside the texture gives a zero or negative size, and nothing is
		// written.
		if ( width <= 0 || height <= 0 )
			return;
		Color[] inside = new Color[width * height];
		for ( int column = 0; column < height; column++ )
			for ( int row = 0; row < width; row++ )
				inside[column * width + row] = colors[(bottom - y + column) * blockWidth + left - x + row];
		target.SetPixels( left, bottom, width, height, inside );
	}
	/// <summary>
	/// Uses the same blend as PaintBrushTex, but with the single colour in ColourPicker.colour in
	/// place of a paint texture, and still writes to baseTexture_Tex. Erasing in Update calls it
	/// with white.
	/// </summary>
	public virtual void PaintBrushCol ( int x, int y, Texture2D texture ) {
		for ( int column = 0; column < texture.height; column++ ) {
			for ( int row = 0; row < texture.width; row++ ) {
				brushUV_Col[i] = ColourPicker.colour * texture.GetPixel(row,column).a * 
					             brushOpacity + 
					             baseTexture_Tex.GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					             (1 - (texture.GetPixel(row,column).a * brushOpacity));
				i++;
			}
		}
		i = 0;
		SetPixelsInside( baseTexture_Tex, x - (texture.width/2),
		                 y - (texture.height/2),
		                       texture.width,
		                       texture.height,
		                       brushUV_Col );
		baseTexture_Tex.Apply();
	}
	/// <summary>
	/// Applies the same blend as PaintBrushTex to the hit object's bump map, sampling paintBump at
	/// the pixel coordinates that DetectPaintableBmp worked out from that map's size.
	/// </summary>
	public virtual void PaintBrushBmp ( int x, int y, Texture2D texture ) {
		for ( int column = 0; column < texture.height; column++ ) {
			for ( int row = 0; row < texture.width; row++ ) {
				brushUV_Bmp[i] = paintBump[count_Bmp].GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					             texture.GetPixel(row,column).a * 
					             brushOpacity + 
					             baseTexture_Bmp.GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					             (1 - (texture.GetPixel(row,column).a * brushOpacity));
				i++;
			}
		}
		i = 0;
		SetPixelsInside( baseTexture_Bmp, x - (texture.width/2),
		                 y - (texture.height/2),
		                       texture.width,
		                       texture.height,
		                       brushUV_Bmp );
		baseTexture_Bmp.Apply();
	}
	/// <summary>
	/// Applies the same blend to the hit object's parallax map, with the entry of paintParallax
	/// chosen by count_Par.
	/// </summary>
	public virtual void PaintBrushPar ( int x, int y, Texture2D texture ) {
		for ( int column = 0; column < texture.height; column++ ) {
			for ( int row = 0; row < texture.width; row++ ) {
				brushUV_Par[i] = paintParallax[count_Par].GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					             texture.GetPixel(row,column).a * 
					             brushOpacity + 
					             baseTexture_Par.GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					             (1 - (texture.GetPixel(row,column).a * brushOpacity));
				i++;
			}
		}
		i = 0;
		SetPixelsInside( baseTexture_Par, x - (texture.width/2),
		                 y - (texture.height/2),
		                       texture.width,
		                       texture.height,
		                       brushUV_Par );
		baseTexture_Par.Apply();
	}
	/// <summary>
	/// Applies the same blend to the hit object's specular map, with the entry of paintSpecular
	/// chosen by count_Spec.
	/// </summary>
	public virtual void PaintBrushSpec ( int x, int y, Texture2D texture ) {
		for ( int column = 0; column < texture.height; column++ ) {
			for ( int row = 0; row < texture.width; row++ ) {
				brushUV_Spec[i] = paintSpecular[count_Spec].GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					               texture.GetPixel(row,column).a * 
					               brushOpacity + 
					               baseTexture_Spec.GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					               (1 - (texture.GetPixel(row,column).a * brushOpacity));
				i++;
			}
		}
		i = 0;
		SetPixelsInside( baseTexture_Spec, x - (texture.width/2),
		                            y - (texture.height/2),
		                            texture.width,
		                            texture.height,
		                            brushUV_Spec );
		baseTexture_Spec.Apply();
	}
	/// <summary>
	/// Applies the same blend to the hit object's detail map, with the entry of paintDetail chosen
	/// by count_Detail.
	/// </summary>
	public virtual void PaintBrushDetail ( int x, int y, Texture2D texture ) {
		for ( int column = 0; column < texture.height; column++ ) {
			for ( int row = 0; row < texture.width; row++ ) {
				brushUV_Detail[i] = paintDetail[count_Detail].GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					               texture.GetPixel(row,column).a * 
					               brushOpacity + 
					               baseTexture_Detail.GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					               (1 - (texture.GetPixel(row,column).a * brushOpacity));
				i++;
			}
		}
		i = 0;
		SetPixelsInside( baseTexture_Detail, x - (texture.width/2),
		                              y - (texture.height/2),
		                              texture.width,
		                              texture.height,
		                              brushUV_Detail );
		baseTexture_Detail.Apply();
	}
	/// <summary>
	/// Applies the same blend to the hit object's illumination map, with the entry of
	/// paintIllumination chosen by count_Illu.
	/// </summary>
	public virtual void PaintBrushIllu ( int x, int y, Texture2D texture ) {
		for ( int column = 0; column < texture.height; column++ ) {
			for ( int row = 0; row < texture.width; row++ ) {
				brushUV_Illu[i] = paintIllumination[count_Illu].GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					              texture.GetPixel(row,column).a * 
					              brushOpacity + 
					              baseTexture_Illu.GetPixel(x - (texture.width/2) + row, y - (texture.height/2) + column) * 
					              (1 - (texture.GetPixel(row,column).a * brushOpacity));
				i++;
			}
		}
		i = 0;
		SetPixelsInside( baseTexture_Illu, x - (texture.width/2),
		                            y - (texture.height/2),
		                            texture.width,
		                            texture.height,
		                            brushUV_Illu );
		baseTexture_Illu.Apply();
	}
}
