using UnityEngine;

/// <summary>
/// Mode toolbar: one toggle per painting mode, drawn down the left edge at ColourPicker's 1024x768
/// reference scale. Each toggle writes its Paint static; more than one may be on at once.
/// </summary>
[AddComponentMenu ("Virtual Painter/Mode Toolbar")]
[System.Serializable]
public class ModeToolbar : MonoBehaviour {
	/// The toggle size and spacing in reference units.
	[HideInInspector]
	public float toggleWidth                = 110;
	[HideInInspector]
	public float toggleHeight               = 30;
	[HideInInspector]
	public float spacing                    = 35;

	Vector3 scale;

	public virtual void OnGUI () {
		scale.x    = Screen.width  / ColourPicker.originalWidth;
		scale.y    = Screen.height / ColourPicker.originalHeight;
		scale.z    = 1;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		Paint.toggle_Brush      = GUI.Toggle (new Rect (10, 10+0*spacing, toggleWidth, toggleHeight), Paint.toggle_Brush,      "Brush");
		Paint.toggle_Tex        = GUI.Toggle (new Rect (10, 10+1*spacing, toggleWidth, toggleHeight), Paint.toggle_Tex,        "Texture");
		Paint.toggle_Col        = GUI.Toggle (new Rect (10, 10+2*spacing, toggleWidth, toggleHeight), Paint.toggle_Col,        "Colour");
		Paint.toggle_Bmp        = GUI.Toggle (new Rect (10, 10+3*spacing, toggleWidth, toggleHeight), Paint.toggle_Bmp,        "Bump");
		Paint.toggle_Par        = GUI.Toggle (new Rect (10, 10+4*spacing, toggleWidth, toggleHeight), Paint.toggle_Par,        "Parallax");
		Paint.toggle_Spec       = GUI.Toggle (new Rect (10, 10+5*spacing, toggleWidth, toggleHeight), Paint.toggle_Spec,       "Specular");
		Paint.toggle_Illu       = GUI.Toggle (new Rect (10, 10+6*spacing, toggleWidth, toggleHeight), Paint.toggle_Illu,       "Illumination");
		Paint.toggle_Detail     = GUI.Toggle (new Rect (10, 10+7*spacing, toggleWidth, toggleHeight), Paint.toggle_Detail,     "Detail");
		Paint.toggle_Erase_Tex  = GUI.Toggle (new Rect (10, 10+8*spacing, toggleWidth, toggleHeight), Paint.toggle_Erase_Tex,  "Erase");
		GUI.matrix = svMat;
	}
}
