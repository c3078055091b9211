/*
 * Moves the object between its starting height Least and Least + max. butterfly_bf, sent by
 * touch_obj_scene26, clears bf and starts a rise at 13 units per second, with z moving by offset
 * each frame and the camera widening one degree a frame up to 90. At maxY bf is set again and the
 * object comes back down the same way, narrowing the view five degrees a frame down to 60.
 */
using UnityEngine;

public class butterfly_scene26 : MonoBehaviour {
	public float max;
   private float Least;
   private float maxY;
	private float addQty;
	
   	private bool bf = true;

   	public float offset;
   	private float speed= 13f;

	public Camera cam;


// Use this for initialization	
	void  Start (){

		Least = transform.position.y;
		maxY = Least +max;
	}
	
	// Update is called once per frame
	void  Update (){
		// addQty is the distance covered in the current leg. It resets to 0 at the top, and again
		// every frame while the object rests at the bottom.
		addQty += Time.deltaTime * speed;

		if(maxY>transform.position.y && bf != true){
			speed = 13f;
			transform.position = new Vector3(transform.position.x,Least +addQty ,transform.position.z + offset);
			if(cam.fieldOfView<90){
				cam.fieldOfView += 1;
			}
		}else{
			if(transform.position.y >= maxY && bf != true ){
				addQty =0;
				bf = true ;
			}

		}

		if(bf){
			if(transform.position.y > Least){
				speed = 13f;
				transform.position = new Vector3(transform.position.x,maxY - addQty ,transform.position.z -offset);
				if(cam.fieldOfView>60){
					cam.fieldOfView-=5;	
				}
			}else{
				if(Least >= transform.position.y && bf == true){
					addQty = 0 ;
				}
			}
		}
		
		
	}
	void butterfly_bf(){
		if(bf ==true){
			bf =false;
		}
	}
	
}
