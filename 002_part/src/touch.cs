/*
 * Moves the object to a world point taken from the first touch, at distance units in front of the
 * main camera.
 */
using UnityEngine;

public class touch : MonoBehaviour {

	  public float speed= 1.0f;
	  
	  public float distance= 5.0f;
	  
	void Start () {
	    
	}
	
	void Update () {

	    if(Input.touchCount > 0)
			{
		    if(Input.GetTouch(0).phase == TouchPhase.Moved)
		    {
		       
		       Vector2 touchPosition = Input.GetTouch(0).position;
		       Vector3 screenPosition = new Vector3(touchPosition.x,touchPosition.y,distance);
		       
		       transform.position = Camera.main.ScreenToWorldPoint(screenPosition);
		       
		       
		    }
		}
  
	}
}
