/*
 * Drives a chase: while bf is true, this object moves toward trage at a randomly varying speed,
 * butterflies jitter while it is still far off, and Boy walks after it. Touching a collider named
 * like trage stops the chase, shows the particle and net1, and the TreeShow coroutine swaps the
 * butterflies for the tree one second later. show puts the scene back into chase mode with
 * animation state 2.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class move17 : MonoBehaviour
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

	ArrayList allButterfly = new ArrayList();
	// Use this for initialization
	void Start()
	{
		AC = BoyAnimation.GetComponent("Animation_Controller") as Animation_Controller;
		net1.SetActive(false);
		Particle.SetActive(false);
		// GetComponentsInChildren also returns ButterflyGameObject's own transform and, by
		// default, only active objects; only those named exactly butterfly_low are kept.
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

			dis= Vector3.Distance(trage.position, transform.position);
			Vector3 tBoyTrage= new Vector3(transform.position.x,Boy.transform.position.y,transform.position.z);

			// Butterflies drift only beyond 50 units; each gets a fresh random x/z offset of up to
			// 1 unit and moves a random fraction of speed toward it.
			if(dis>50)
			{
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
			// The step is speed times a random 0 to 1 factor times frame time, e.g. speed 5,
			// factor 0.4 and 0.02 s give at most 0.04 units.
			transform.position = Vector3.MoveTowards(transform.position, trage.position, speed*UnityEngine.Random.value* Time.deltaTime);


			// Boy follows only beyond 30 units, aiming at this object's x and z at his own height
			// so he stays level.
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
		if (collider.name == trage.name) {
			bf=false;
			Particle.SetActive(true);
			net1.SetActive(true);
			net2.SetActive(false);

			AnimatorNUM=1;
			// The string must match the coroutine's method name exactly.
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
