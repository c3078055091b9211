/*
 * Flies the object from rest out to End_object and back once, then stops. It idles while bfint is
 * 2; bf_Fly, sent every frame by ration while it spins, sets bfint to 0. In flight it aims at
 * End_object raised by a ping-pong offset and moves forward at a speed re-rolled each frame
 * between rand_S and rand_E.
 */
using UnityEngine;

public class Butterfly_Move_scene2 : MonoBehaviour {

	public float speed ;
	public GameObject Start_object;
	public GameObject End_object;
	
	
	public Vector3 exp_pos ;
	public bool exp_action_bool ;
	private float exp_dis;
	private float end_dis ;
	private Vector3 this_object_screen_pos ;
	private Vector3 world ;

	private Vector3 rand_pos;
	
	private float rand ;
	public float rand_S ;
	public float rand_E ;

	private float randY ;

	public int bfint =2;
	
	void  Start (){
		exp_action_bool = false ;
		this_object_screen_pos = Camera.main.WorldToScreenPoint(transform.position);
		
	}
	
	// Update is called once per frame
	void  Update (){

		exp_dis = Vector3.Distance(transform.position,exp_pos);
		end_dis = Vector3.Distance(transform.position,End_object.transform.position);
		

		speed = Random.Range(rand_S,rand_E);
		rand = Mathf.PingPong(Time.time * speed,speed);

		// bfint counts arrivals: 0 at launch, 1 after swapping ends at End_object, and 2 after
		// reaching the original start, which halts the flight.
		if(bfint != 2){
			if(end_dis < 2 ){
				GameObject a = End_object ; 
				End_object = Start_object ;
				Start_object = a ;
				bfint  ++ ; 
				
			}else{
				rand_pos = End_object.transform.position ;
				rand_pos.y = rand_pos.y + rand;

				randY = rand_pos.y;
			}
			transform.LookAt(rand_pos);
			transform.Translate( Vector3.forward*speed * Time.deltaTime);
		}
		
	}
	void bf_Fly(){
		// Only the idle value 2 is reset, so the repeated calls during a flight leave the count
		// alone.
		bfint = bfint == 2 ? 0 : bfint ;
		
	}
}
