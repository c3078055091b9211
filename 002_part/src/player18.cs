using UnityEngine;

public class player18 : MonoBehaviour {
	
	
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;


		// Only a tap that hits the collider named Boy_P19 within 1000 units plays both animations.
		if( Input.GetMouseButtonDown(0) &&Physics.Raycast (ray, out hit, 1000)&&hit.collider.name == "Boy_P19"){


			animation.Play();
			T_Net.animation.Play();
			
		}    
	}
	public Transform T_Net;
}
