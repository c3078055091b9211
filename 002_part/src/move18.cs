/*
 * Runs a chase scene: while bf is true this object heads for trage at a random speed, butterflies
 * jitter while it is over 50 units away, and Boy walks after it beyond 30 units. A collider named
 * like trage halts everything, shows the particle and net1, and TreeShow replaces the butterflies
 * with the tree after one second. show re-enables the butterflies and net2 and, when passed false,
 * resumes the chase.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class move18 : MonoBehaviour
{
	private float dis;
	public Transform trage;
	public Transform BoyTrage;
	public float speed;
	public GameObject TreeGameObject;
	public GameObject ButterflyGameObject;
	public GameObject Boy;
	public GameObject BoyAnimation;
	public GameObject net1;
	public GameObject net2;

	public bool bf =  true;
	public int AnimatorNUM = 1;

	public Animation_Controller AC;
	public GameObject Particle;

	/// <summary>
	/// Filled once in Start; Update casts each entry back to Transform, so only Transforms are
	/// added.
	/// </summary>
	ArrayList allButterfly = new ArrayList();
	// Use this for initialization
	void Start()
	{
		AC = BoyAnimation.GetComponent("Animation_Controller") as Animation_Controller;
		net1.SetActive(false);
		Particle.SetActive(false);
		Transform[] allChildren = ButterflyGameObject.GetComponentsInChildren<Transform>();
		int i = 0;
		foreach(Transform child in allChildren)
		{
			if(child.name == "butterfly_low"){
				i++;
				print(i);
				allButterfly.Add(child);

			}
		}

	}
	void Update()
	{
		if(bf){
			if(ButterflyGameObject)
			{
				TreeGameObject.SetActive(false);
				Particle.SetActive(false);
			}


			AC.Status(AnimatorNUM);

			// dis is kept in a field and compared with 50 for butterfly drift and 30 for the boy's
			// walk, both before this frame's move.
			dis= Vector3.Distance(trage.position, transform.position);
			Vector3 tBoyTrage= new Vector3(transform.position.x,Boy.transform.position.y,transform.position.z);

			if(dis>50)
			{
				// Reseeding from a new Guid's hash each drifting frame keeps the offsets from
				// repeating between runs.
				System.Guid guid = System.Guid.NewGuid();  
				UnityEngine.Random.seed = guid.GetHashCode();
				foreach(Transform child in allButterfly)
				{
					float x = UnityEngine.Random.Range(-1.0f,1.0f); 
					float y = UnityEngine.Random.Range(-0.5f,0.5f);  
					float z = UnityEngine.Random.Range(-1.0f,1.0f); 
					child.LookAt(trage);
					Vector3 target= new Vector3(child.position.x + x,child.position.y , child.position.z+z);
					child.position = Vector3.MoveTowards(child.position, target,  speed*UnityEngine.Random.value* Time.deltaTime);
				}

			}
			transform.position = Vector3.MoveTowards(transform.position, trage.position, speed*UnityEngine.Random.value* Time.deltaTime);


			if(dis>30)
			{
				Boy.transform.LookAt(BoyTrage);
				Boy.transform.position = Vector3.MoveTowards(Boy.transform.position,tBoyTrage,Time.deltaTime*speed); 
			}

		}
	}
	IEnumerator TreeShow()
	{
		yield return new WaitForSeconds(1.0f);
		Particle.SetActive(false);
		ButterflyGameObject.SetActive(false);
		TreeGameObject.SetActive(true);

	}
	void OnTriggerEnter(Collider collider)
	{
		// Matching is by name, not reference, so any collider sharing trage's name ends the chase.
		if (collider.name == trage.name) {
			bf=false;
			Particle.SetActive(true);
			net1.SetActive(true);
			net2.SetActive(false);

			AnimatorNUM=1;
			StartCoroutine("TreeShow");
		}

	}


	void show(bool BF)
	{
		TreeGameObject.SetActive(BF);
		ButterflyGameObject.SetActive(true);
		net1.SetActive(false);
		net2.SetActive(true);
		AnimatorNUM=2;
		if (BF==false) {
			bf = true;
		
		}
	}
}
