/*
 * Runs a chase with a 10-unit threshold: while bf is true this object heads for trage, butterflies
 * turn to face trage, and Boy walks toward a point randomly offset from this object. Touching a
 * collider named like trage ends the chase and TreeShow swaps butterflies for the tree after one
 * second; show restores chase mode.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class move17_2 : MonoBehaviour
{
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
			
			float dis= Vector3.Distance(trage.position, transform.position);
			// The boy's goal is this object's x and z, each pushed by a fresh 0 to 10 random
			// amount, at the boy's own height, so he heads for a ground point beside it.
			Vector3 tBoyTrage= new Vector3(transform.position.x+UnityEngine.Random.value*10,Boy.transform.position.y,transform.position.z+UnityEngine.Random.value*10);
			if(dis>10)
			{
				foreach(Transform child in allButterfly)
				{
					System.Guid guid = System.Guid.NewGuid();  
					UnityEngine.Random.seed = guid.GetHashCode();
					child.LookAt(trage);
				}
				
			}
			// dis was measured before this move, so crossing 10 units only takes effect next
			// frame.
			transform.position = Vector3.MoveTowards(transform.position, trage.position, speed*UnityEngine.Random.value* Time.deltaTime);
			
			
			if(dis>10)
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
			StartCoroutine("TreeShow");
		}
		
	}
	
	
	/// <summary>
	/// show(false) restarts the chase with the tree hidden; show(true) shows the tree and
	/// butterflies but leaves bf unchanged.
	/// </summary>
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
