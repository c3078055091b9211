/*
 * A click, when no spin is running, spins ration_object about its up axis at dist degrees per
 * second, starting at 500 and slowing each frame. On every frame of the spin it sends bf_Fly to
 * each butterfly. Once dist is below 100 and the rotation is near the start, the object snaps back
 * to the recorded rotation and the spin ends.
 */
using UnityEngine;

public class ration : MonoBehaviour {
	
	public GameObject ration_object;	//要旋轉物體

	public GameObject[] G_Butterfly;
	
	public float dist = 100;
	public float speed = 5.0f;
	
	private Vector2 mouse_pos;
	private Vector2 mouse_Spos;

	private bool Rotation_ft ;
	public float rationQty ;
	public Quaternion start_Ts ;

	void  Start (){
		start_Ts = ration_object.transform.rotation;
	}
	

	void  Update (){

		mouse_pos =Input.mousePosition;
		
		if( Input.GetMouseButtonDown(0) && !Rotation_ft){
			mouse_Spos = Input.mousePosition;
			Rotation_ft = true;
			dist = 500 ;
			rationQty = 0 ;
			
		}
		
		if(Rotation_ft ){
			rationQty += Time.deltaTime;
			
			// rationQty is the spin's elapsed time, so each frame takes off more than the last and
			// the slowdown speeds up.
			dist -= speed * rationQty;

			ration_object.transform.Rotate(Vector3.up, dist * Time.deltaTime);
			foreach(GameObject butterfly in G_Butterfly){
				butterfly.SendMessage("bf_Fly");
			}
			if(dist < 100){
				if(start_Ts.y +3 > ration_object.transform.rotation.y){
					if(start_Ts.y -3 < ration_object.transform.rotation.y){
						print(2);
						ration_object.transform.rotation = start_Ts ;
						Rotation_ft = false;
					}
				}
				
			}
			
		}
	}
	
}
