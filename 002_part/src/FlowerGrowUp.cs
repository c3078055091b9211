using UnityEngine;

public class FlowerGrowUp : MonoBehaviour {

	float i;
	float j;
	void  Start (){

		i = 0;
		transform.localScale = Vector3.zero;
		// Random direction and speed of the spin while growing; an integer from -10 to 9.
		j = Random.Range(-10,10);
		print(j);

	}
	
	// Update is called once per frame
	void  Update (){
		// Growth stops once i reaches 5, which happens after 10 seconds and leaves the scale at
		// 2.5.
		if(i<5){
			i += Time.deltaTime*0.5f;
			transform.Rotate(0,30*Time.deltaTime*j,0);
		}
		transform.localScale = new Vector3 (i/2,i/2,i/2);
		
	}
}
