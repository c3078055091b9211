/*
 * On the frame of a left click, casts a ray from the mouse up to 1000 units. If the ray hits a
 * seed named Seed1_P22 to Seed6_P22, it activates the flower at index 0 to 5 in G_Flower, renames
 * the seed "Flower" and deactivates it. G_Flower needs at least six entries.
 */
using UnityEngine;

public class Play22 : MonoBehaviour {
	public GameObject[] G_Flower;
	
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;


		// The click test comes first, so the raycast runs only on click frames.
		if( Input.GetMouseButtonDown(0) &&Physics.Raycast (ray, out hit, 1000)){
			if(hit.transform.name == "Seed1_P22"){
				Debug.Log("sssssssssssssss");
				// After the rename the object matches no seed name, so if it is enabled again it
				// cannot spawn its flower a second time.
				hit.transform.name = "Flower";
				G_Flower[0].SetActive(true);
				hit.transform.gameObject.SetActive(false);
			}
			if(hit.transform.name == "Seed2_P22"){
				Debug.Log("sssssssssssssss");
				hit.transform.name= "Flower";
				G_Flower[1].SetActive(true);
				hit.transform.gameObject.SetActive(false);
			}
			if(hit.transform.name == "Seed3_P22"){
				Debug.Log("sssssssssssssss");
				hit.transform.name = "Flower";
				G_Flower[2].SetActive(true);
				hit.transform.gameObject.SetActive(false);
			}
			if(hit.transform.name == "Seed4_P22"){
				Debug.Log("sssssssssssssss");
				hit.transform.name = "Flower";
				G_Flower[3].SetActive(true);
				hit.transform.gameObject.SetActive(false);
			}
			if(hit.transform.name == "Seed5_P22"){
				Debug.Log("sssssssssssssss");
				hit.transform.name = "Flower";
				G_Flower[4].SetActive(true);
				hit.transform.gameObject.SetActive(false);
			}
			if(hit.transform.name == "Seed6_P22"){
				Debug.Log("sssssssssssssss");
				hit.transform.name = "Flower";
				G_Flower[5].SetActive(true);
				hit.transform.gameObject.SetActive(false);
			}
			
		}    
	}
}
