/*
 * Makes this object hover erratically: each frame it reseeds the random generator, picks an offset
 * within ±0.5 horizontally and ±1.5 vertically, steps toward it at a random speed up to 10 scaled
 * by another random factor, then faces trage.
 */
using UnityEngine;
using System;

public class move173 : MonoBehaviour
{
	public Transform trage;
	public float speed;
	void Start()
	{

	}
	void Update()
	{
		System.Guid guid = System.Guid.NewGuid();  
		UnityEngine.Random.seed = guid.GetHashCode();

		float x = UnityEngine.Random.Range(-0.5f,0.5f);  
		float y = UnityEngine.Random.Range(-1.5f,1.5f);  
		float z = UnityEngine.Random.Range(-0.5f,0.5f);  
		speed = UnityEngine.Random.value*10;
		Vector3 target= new Vector3(transform.position.x + x,transform.position.y + y , transform.position.z+z);
		transform.position = Vector3.MoveTowards(transform.position, target, speed*UnityEngine.Random.value* Time.deltaTime);
		transform.LookAt(trage);
	}
	

}
