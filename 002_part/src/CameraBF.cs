using UnityEngine;

public class CameraBF : MonoBehaviour {
	
	// Use this for initialization
	public GameObject ResponseObj; //反應物件
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// No reaction is set up yet, whether or not ResponseObj is assigned.
		if(ResponseObj){
			
		}
	}
}
