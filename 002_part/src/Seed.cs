/*
 * A click on an object named seed_big plays "Explo" once. Further clicks are blocked for ten
 * seconds, then "Idle" plays and clicks work again.
 */
using UnityEngine;
using System.Collections;

public class Seed : MonoBehaviour {

	bool b_CanExplo;
	public GameObject G_Seed;
	
	void  Start (){
		b_CanExplo =true;
		G_Seed.SetActive(true);
	}
	
	void  Update (){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
	
		if(Physics.Raycast (ray, out hit, 1000)&&Input.GetMouseButtonDown(0)&&b_CanExplo&&hit.transform.name == "seed_big"){
			// isPlaying is true while any clip plays, so a click during a running clip is ignored.
			if(!animation.isPlaying){
				animation.Play("Explo");
				b_CanExplo = false ;
				StartCoroutine(Wait());
			}
			
		}


	}
	

	
	IEnumerator Wait(){
		yield return new WaitForSeconds(10);
		b_CanExplo = true;
		animation.Play("Idle");
	}
}
