/*
 * Every frame, turns this object to face ii, which trageobj can replace.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	public Transform ii;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		this.transform.LookAt(ii);
	}
	
	
	void trageobj(Transform obj)
	{
		ii=obj;
	}
}
