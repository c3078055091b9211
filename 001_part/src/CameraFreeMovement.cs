/*
 * Flies a gravity-free rigidbody camera, switched between a paint mode and a free-look mode by the
 * Jump button through two static flags that other scripts can read. Update checks the switch, then
 * eases mouse look toward accumulated target angles, and FixedUpdate pushes the body along the
 * movement axes and sets its drag from its current speed.
 */
using UnityEngine;

[System.Serializable]
public class CameraFreeMovement : MonoBehaviour {
	public float	moveSpeed		= 50;
	[HideInInspector]
	public float	lookSensitivity	= 5;
	[HideInInspector]
	public float	lookSmoothDamp	= 0.1f;
	[HideInInspector]
	public float	dragCoefficient	= 2;
	
	[System.NonSerialized]
	public static bool rotate = false;
	
	[HideInInspector]
	public float	yRotation;
	[HideInInspector]
	public float	xRotation;
	
	[HideInInspector]
	public float	currentYRotation;
    [HideInInspector]
	public float	currentXRotation;
	
	[HideInInspector]
	public float	yRotationV;
	[HideInInspector]
	public float	xRotationV;
	[HideInInspector]
	public float	dragSpeed;	
	
	[System.NonSerialized]
	public static bool paint = true;
		
 	public virtual void  Start (){
		rigidbody.useGravity = false;
	}
	
 	/// <summary>
 	/// Each Jump press swaps the two flags, and any other flag combination, such as both true, is
 	/// left as it is.
 	/// </summary>
 	public virtual void checkBooleanState (){
		if (paint == true && rotate == false) {
			if(Input.GetButtonDown("Jump")) {
				rotate = true;
				paint = false;
				}
			}
		else {
			if(rotate == true && paint == false) {
				if(Input.GetButtonDown("Jump")) {
					rotate = false;
					paint = true;			
					}
			   }
            }
		}		
			
 	public virtual void  Update (){
		checkBooleanState();
		if(rotate == true && paint == false){
	    yRotation += Input.GetAxis("Mouse X") * lookSensitivity;
	    xRotation -= Input.GetAxis("Mouse Y") * lookSensitivity;
		
		// SmoothDamp keeps its per-axis velocity in yRotationV and xRotationV between frames, so
		// the view lags behind the targets by about lookSmoothDamp seconds.
		currentYRotation = Mathf.SmoothDamp(currentYRotation, yRotation, ref yRotationV, lookSmoothDamp);
		currentXRotation = Mathf.SmoothDamp(currentXRotation, xRotation, ref xRotationV, lookSmoothDamp);
		
		transform.localRotation = Quaternion.Euler(currentXRotation, currentYRotation, 0);
		}
	}
 	
	public virtual void  FixedUpdate (){
		if(rotate == true && paint == false){
		rigidbody.AddRelativeForce(Input.GetAxis("Horizontal") * Time.deltaTime * moveSpeed * 1000, 0, Input.GetAxis("Vertical") * Time.deltaTime * moveSpeed * 1000);
		// Drag grows with speed: at 1 unit per second with a coefficient of 2, drag is 200.
		rigidbody.drag = rigidbody.velocity.magnitude * dragCoefficient * 100;
		}
	}
}
