using System; using Boo.Lang; using UnityEngine; using System.Collections;

/// <summary>
/// Colourpicker.
/// </summary>
[System.Serializable]
public class ColourPicker : MonoBehaviour {
	// Mini gui colour picker
	/// The colour picker texture
	public Texture2D colourPickerColour;
	/// The width of the texture.
	private int ImageWidthColour = 128;
	/// The height of the texture.
	private int ImageHeightColour = 128;
	/// The gradient texture.
	private Texture2D colourPickerGradient;
	/// The width of the gradient.
	private int ImageWidthGradient;
	/// The height of the gradient.
	private int ImageHeightGradient;
	/// The pickpos.
	[HideInInspector]
	public Vector2 pickPos;
	/// The colour.
	[System.NonSerialized]
	[HideInInspector]
	public static Color colour;
	/// Position on the x axis.
	[HideInInspector]
	public float posX;
	/// Position on the y axis.
	[HideInInspector]
	public float posY;
	/// The coordinates.
	[HideInInspector]
	public Vector2 coords;
	// values used for GUI scaling
	/// The original width.
	[System.NonSerialized]
	public static float originalWidth = 1024.0f;  // define here the original resolution
	/// The original height.
	[System.NonSerialized]
	public static float originalHeight = 768.0f;
	/// The scale.
	private Vector3 scale;
	/// The paint script.
	private Paint paintScript;
 
	public virtual void  Start ()
	{
		colourPickerGradient = (Texture2D) Resources.Load("Gradient Color Picker");
		ImageWidthGradient = 20;
		ImageHeightGradient = ImageHeightColour;
		paintScript = (Paint) GetComponent(typeof(Paint));
	}
 
	/// <summary>
	/// GUI is laid out for 1024x768 and scaled to the screen; at 2048x768 every control is drawn
	/// twice as wide.
	/// </summary>
	public virtual void OnGUI ()
	{
		if (paintScript.myGUI != null)
			GUI.skin = paintScript.myGUI;
		
		//this is boilerplate to align all OnGui controls relative to current resolution
		//this is supposed to make GUI controls appear always in view despite changing resolutions and window sizes
		scale.x = Screen.width / originalWidth;  // calculate hor scale
		scale.y = Screen.height / originalHeight; // this is the scale factor for vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		//end boilerplate
 
		DrawGUI (); //draw GUI code
	}

	public virtual void  DrawGUI ()
	{
		// The picker shows only while the colour toggle is on and every other Paint toggle is off.
		if (colourPickerColour != null && Paint.toggle_Brush == false && Paint.toggle_Col == true && Paint.toggle_Tex == false && Paint.toggle_Bmp == false && Paint.toggle_Par == false && Paint.toggle_Spec == false && Paint.toggle_Illu == false
			&& Paint.toggle_Detail == false && Paint.toggle_Erase_Tex == false) 
		{
			if (GUI.RepeatButton(new Rect(870, 20, ImageWidthColour, ImageHeightColour), colourPickerColour)) 
			{
				pickPos = Event.current.mousePosition;
				// Maps the click to texture UV: x runs 0 to 1 across the button, y is negated
				// because GUI y grows downward while texture v grows upward. A click 64 pixels
				// right and 32 down gives (0.5, -0.25).
				coords = new Vector2 ((pickPos.x - 870) / ImageWidthColour ,- (pickPos.y-20) / ImageHeightColour);
				colour = colourPickerColour.GetPixelBilinear(coords.x , coords.y);
			}
 
			// The gradient strip sits just left of the colour texture, 20 wide and as tall as it,
			// sharing the top edge at 20.
			if (GUI.RepeatButton(new Rect(845, 20, ImageWidthGradient, ImageHeightGradient), colourPickerGradient)) 
			{
				pickPos = Event.current.mousePosition;
				coords = new Vector2 ((pickPos.x - 845) / ImageWidthGradient ,- (pickPos.y-20) / ImageHeightGradient);
				colour = colourPickerGradient.GetPixelBilinear(coords.x , coords.y);
			}
		}
  		else if (colourPickerColour == null && Paint.toggle_Brush == false && Paint.toggle_Col == true && Paint.toggle_Tex == false && Paint.toggle_Bmp == false && Paint.toggle_Par == false && Paint.toggle_Spec == false && Paint.toggle_Illu == false
			&& Paint.toggle_Detail == false && Paint.toggle_Erase_Tex == false)
		{
			GUI.Box (new Rect (865,0,110,110), "NO\nCOLOUR\nTEXTURE\nASSIGNED");
		}
	}
}
