using UnityEngine;

public class FlowerGrowUp : MonoBehaviour {

	float growth;
	float spin;
	void  Start (){

		growth = 0;
		transform.localScale = Vector3.zero;
		// Random direction and speed of the spin while growing; an integer from -10 to 9.
		spin = Random.Range(-10,10);
		print(spin);

	}
	
	// Update is called once per frame
	void  Update (){
		// growth stops once it reaches 5, which happens after 10 seconds and leaves the scale at 2.5.
		if(growth<5){
			growth += Time.deltaTime*0.5f;
			transform.Rotate(0,30*Time.deltaTime*spin,0);
		}
		transform.localScale = new Vector3 (growth/2,growth/2,growth/2);
		
	}
}
