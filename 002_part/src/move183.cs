/*
 * Makes this object hover around one of two anchors: while status is 0 it drifts toward a random
 * point within ±0.5 horizontally and ±1.5 vertically of po1, otherwise around po2. Speed is
 * rerolled each frame to 0 to 10 and scaled by another random factor.
 */
using UnityEngine;
using System;

public class move183 : MonoBehaviour
{
	public Transform trage;
	public float speed;
	public GameObject po1;
	public GameObject po2;

	public int status;
	void Start()
	{
		status=0;
	}
	void Update()
	{
		System.Guid guid = System.Guid.NewGuid();  
		UnityEngine.Random.seed = guid.GetHashCode();
		
		float x = UnityEngine.Random.Range(-0.5f,0.5f);  
		float y = UnityEngine.Random.Range(-1.5f,1.5f);  
		float z = UnityEngine.Random.Range(-0.5f,0.5f);  
		speed = UnityEngine.Random.value*10;
		if(status==0)
		{
			Vector3 target= new Vector3(po1.transform.position.x + x,po1.transform.position.y + y , po1.transform.position.z+z);
			transform.position = Vector3.MoveTowards(transform.position, target, speed*UnityEngine.Random.value* Time.deltaTime);
		}
		else
		{
			Vector3 target= new Vector3(po2.transform.position.x + x,po2.transform.position.y + y , po2.transform.position.z+z);
			transform.position = Vector3.MoveTowards(transform.position, target, speed*UnityEngine.Random.value* Time.deltaTime);
		}

	}
	
	
}
