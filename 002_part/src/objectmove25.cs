/*
 * Runs the house scene. Clicking house_P25 sends Move_bf(true) to the four characters, plays the
 * house's "Take 001" and, five seconds later, shows a 重新開始 button. The button puts the characters
 * back at the positions recorded in Start, sends each one REST, plays "Take 002" and hides itself
 * until the next house click.
 */
using UnityEngine;
using System.Collections;

public class objectmove25 : MonoBehaviour {
	public GameObject mon;
	public GameObject son;
	public GameObject hero;
	public GameObject daughter;

	public GameObject home;

	private Vector3 monStart ;
	private Vector3 sonStart ;
	private Vector3 heroStart ;
	private Vector3 daughterStart ;

	private bool Move,id;
	private float mtime ;


	public float pop;
	public float ProportionW;
	public float ProportionH;
	public float baseWidth = 1190;
	public float baseHeight = 628;
	/// <summary>
	/// A 2380x628 screen, for example, gives ratios 2 and 1, so pop is 2 and the button is 200 by
	/// 160.
	/// </summary>
	void Awake(){		
		ProportionW = Screen.width / baseWidth;
		ProportionH = Screen.height / baseHeight;   
		pop = (ProportionW > ProportionH)? ProportionW:ProportionH;
	}

	
	void  Start (){
	
		monStart = mon.transform.position;
		sonStart = son.transform.position;
		heroStart = hero.transform.position;
		daughterStart = daughter.transform.position;

	}
	
	void  Update (){
		if( Input.GetMouseButtonDown(0) ){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
	
			if(Physics.Raycast (ray, out hit, 1000)){
				if(hit.collider.name == "house_P25"){
					print(1);
					mon.SendMessage("Move_bf",true);
					son.SendMessage("Move_bf",true);
					hero.SendMessage("Move_bf",true);
					daughter.SendMessage("Move_bf",true);

					home.animation.Play("Take 001");
					mtime = 0 ;  

					// Each house click starts its own five-second timer.
					StartCoroutine("OnReset");
				}
  			}
		}
		
	}
	/// <summary>
	/// Starts false, so the button stays hidden until OnReset sets it.
	/// </summary>
	bool GUI_BF ;
	public void OnGUI() {
			
			if(GUI_BF&& GUI.Button (new Rect (10 ,30  ,100*pop ,80*pop), "重新開始")) {
				
				
				mon.transform.position =monStart;
				son.transform.position = sonStart;
				hero.transform.position = heroStart;
				daughter.transform.position = daughterStart;
				

				mon.SendMessage("REST");
				son.SendMessage("REST");
				hero.SendMessage("REST");
				daughter.SendMessage("REST");
				

				home.animation.Play("Take 002");
				GUI_BF =false;		
			}
	}
	IEnumerator OnReset(){
		yield return new WaitForSeconds(5);
		GUI_BF = true;


	}
	/// <summary>
	/// Receives the trigger count that move_sence25 sends through Manger_object.
	/// </summary>
	void Move_angle(int x){
		mtime = x;
	}
}
