/*
 * On a click, casts a ray from camera up to rayDistance. When the ray hits the object named
 * eventObj, it calls Status(2) on the Animation_Controller of Animation_player and of each
 * butterfly. It also sends butterfly_bf to each butterfly to start its flight.
 */
using UnityEngine;

public class touch_obj_scene26 : MonoBehaviour {

	public Camera camera;
	public Vector3 prePos;
	public string eventObj;
	public GameObject Animation_player;
	public GameObject[] butterfly;
	private GameObject HitGameObject;
	
	public float rayDistance = 100f;

	/// <summary>
	/// Replaced in Start by the component found on Animation_player.
	/// </summary>
	private Animation_Controller AC = new Animation_Controller();
	private Animation_Controller[] AC2;
	
	// Use this for initialization
	void Start () {
		// AC2 runs parallel to butterfly, with AC2[i] holding the controller of butterfly[i]. A
		// butterfly without the component leaves a null entry.
		AC2 = new Animation_Controller[butterfly.Length];
		
		AC = Animation_player.GetComponent("Animation_Controller") as Animation_Controller;
		for(int i = 0 ; i<AC2.Length ; i++){
			AC2[i] = butterfly[i].GetComponent("Animation_Controller") as Animation_Controller;

		}
	}
	
	// Update is called once per frame
	void Update () {

		
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			prePos = Input.mousePosition;
			// The ray is drawn only in the editor's Scene view, for debugging.
			Debug.DrawRay(ray.origin,ray.direction * rayDistance ,Color.yellow);
			if(Physics.Raycast(ray , out hit , rayDistance)){
											
				HitGameObject = hit.collider.gameObject;
				print (HitGameObject.name);
			
				if(HitGameObject.name == eventObj){
					AC.Status(2);
					for (int i = 0 ; i< AC2.Length ;i++){
						AC2[i].Status(2);
						butterfly[i].SendMessage("butterfly_bf");
					}
				}
			}
		}
		
	}
}
