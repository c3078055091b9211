using UnityEngine;

public class playanimation : MonoBehaviour {

	
	int i ; //1234
	
	
	private Vector2 mouse_pos;
	private Vector2 mouse_Spos;

	bool BF ;
	float dic;

	void  Start (){
		
	}
	

	void  Update (){
		
		mouse_pos = Input.mousePosition;
		// A press records the start point; the swipe is judged every frame until release or until
		// it fires.
		if( Input.GetMouseButtonDown(0)){
			mouse_Spos = Input.mousePosition;
			BF =true;
		}
		if(Input.GetMouseButtonUp(0)){
			mouse_Spos = new Vector2();
			BF =false;
			dic = 0;
		}
		if(BF){
			dic = Vector2.Distance(mouse_Spos,mouse_pos); 

		}
		// A leftward drag of more than 10 pixels counts as a forward swipe and plays the next clip
		// from its start.
		if(mouse_Spos.x - mouse_pos.x>0 && dic >10 && BF && i<4 ){
			
			// Swipes past clip 4, or back past the first, are ignored, so i stays within 0 to 4.
			i = i +1;
			
			if(i==1){
				animation["1"].normalizedTime = 0 ;
				animation["1"].speed = 1 ;
				animation.Play("1");
			}
			if(i==2){

				animation["2"].normalizedTime = 0 ;
				animation["2"].speed = 1 ;
				animation.Play("2");
			}
			if(i==3){

				animation["3"].normalizedTime = 0 ;
				animation["3"].speed = 1 ;
				animation.Play("3");
			}
			if(i==4){
				
				animation["4"].normalizedTime = 0 ;
				animation["4"].speed = 1 ;
				animation.Play("4");
			}
			// Clearing the start point and flag makes one swipe fire only once per drag.
			mouse_Spos = new Vector2();
			BF =false;
			dic = 0;
		}
		// A rightward drag steps back one and plays that clip in reverse from its end.
		if(mouse_Spos.x - mouse_pos.x<0 && Mathf.Abs(dic) > 10 && BF && i>0 ){
			
			print(2);
			i = i -1;
			
			if(i==0){

				animation["1"].normalizedTime = 1 ;
				animation["1"].speed = -1 ;
				animation.Play("1");
			}
			if(i==1){
				animation["2"].normalizedTime = 1 ;
				animation["2"].speed = -1 ;
				animation.Play("2");
			}
			if(i==2){

				animation["3"].normalizedTime = 1 ;
				animation["3"].speed = -1 ;
				animation.Play("3");
			}
			if(i==3){

				animation["4"].normalizedTime = 1 ;
				animation["4"].speed = -1 ;
				animation.Play("4");
			}
			mouse_Spos = new Vector2();
			BF =false;
			dic = 0;
		}
		
	}
}
