/*
 * Counts the trigger points a character passes. Each entry into the collider named T_Point_Name
 * raises i_Num and reports it to Manger_object through Move_angle; reaching over_Num clears
 * b_Move. The animation follows the count, and REST, sent by objectmove25, resets it to zero.
 */
using UnityEngine;

public class move_sence25 : move {
	public GameObject AM_player;
	// Use this for initialization
	public override void Start(){
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update() {
		// The run clip plays only between the first and the last point; before the first point and
		// after the last the character plays "idel".
		if(over_Num>i_Num && i_Num!=0){
			if(AM_player.name=="ch_heropos_P25"){
				AM_player.animation.Play("Run");
			}else{
				AM_player.animation.Play("run");
			}


		}else{
			AM_player.animation.Play("idel");
		}
		base.Update ();
	}
	
	
	public override void OnTriggerEnter(Collider other){
		print(other.name+";"+T_Point_Name);
		if(other.name== T_Point_Name){
			
			i_Num ++ ;
			if(Manger_object){
				Manger_object.SendMessage("Move_angle",i_Num);
			}
			if(i_Num == over_Num){
				
				b_Move = false;

			}
		}
		
	}
	public override void Move_bf(bool bf){
		base.Move_bf(bf);

	}
	public void REST(){
		b_Move = false ;
		i_Num = 0 ;
	}
}
