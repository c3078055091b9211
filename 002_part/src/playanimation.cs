/*
 * Steps through four clips named "1" to "4" with horizontal swipes. A press records the start
 * point, and while the button is held the distance from it is tracked. Once that distance passes
 * 10 pixels, a leftward drag plays the next clip forward from its start and a rightward drag plays
 * the current clip backward from its end. Each step clears the press, so one press moves at most
 * one clip.
 */
using UnityEngine;

public class playanimation : MonoBehaviour {

	
	int clipNum ; //1234
	
	
	private Vector2 mouse_pos;
	private Vector2 mouse_Spos;

	bool BF ;
	float dist;

	void  Start (){
		
	}
	

	void  Update (){
		
		mouse_pos = Input.mousePosition;
		if( Input.GetMouseButtonDown(0)){
			mouse_Spos = Input.mousePosition;
			BF =true;
		}
		if(Input.GetMouseButtonUp(0)){
			mouse_Spos = new Vector2();
			BF =false;
			dist = 0;
		}
		if(BF){
			dist = Vector2.Distance(mouse_Spos,mouse_pos); 

		}
		// At clipNum 1, for example, a 12-pixel leftward drag makes it 2 and plays "2" from
		// normalizedTime 0 at speed 1.
		if(mouse_Spos.x - mouse_pos.x>0 && dist >10 && BF && clipNum<4 ){
			
			// Swipes past clip 4, or back past the first, are ignored, so clipNum stays within 0 to
			// 4.
			clipNum = clipNum +1;
			
			if(clipNum==1){
				animation["1"].normalizedTime = 0 ;
				animation["1"].speed = 1 ;
				animation.Play("1");
			}
			if(clipNum==2){

				animation["2"].normalizedTime = 0 ;
				animation["2"].speed = 1 ;
				animation.Play("2");
			}
			if(clipNum==3){

				animation["3"].normalizedTime = 0 ;
				animation["3"].speed = 1 ;
				animation.Play("3");
			}
			if(clipNum==4){
				
				animation["4"].normalizedTime = 0 ;
				animation["4"].speed = 1 ;
				animation.Play("4");
			}
			// Clearing BF here also keeps the rightward test below from firing in the same frame.
			mouse_Spos = new Vector2();
			BF =false;
			dist = 0;
		}
		// Going back plays clip clipNum + 1 in reverse: from clipNum 2, a rightward swipe sets it
		// to 1 and runs "2" from its end at speed -1, undoing the last step.
		if(mouse_Spos.x - mouse_pos.x<0 && Mathf.Abs(dist) > 10 && BF && clipNum>0 ){
			
			print(2);
			clipNum = clipNum -1;
			
			if(clipNum==0){

				animation["1"].normalizedTime = 1 ;
				animation["1"].speed = -1 ;
				animation.Play("1");
			}
			if(clipNum==1){
				animation["2"].normalizedTime = 1 ;
				animation["2"].speed = -1 ;
				animation.Play("2");
			}
			if(clipNum==2){

				animation["3"].normalizedTime = 1 ;
				animation["3"].speed = -1 ;
				animation.Play("3");
			}
			if(clipNum==3){

				animation["4"].normalizedTime = 1 ;
				animation["4"].speed = -1 ;
				animation.Play("4");
			}
			mouse_Spos = new Vector2();
			BF =false;
			dist = 0;
		}
		
	}
}
