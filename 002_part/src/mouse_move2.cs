/*
 * Moves a boy between the points po1 and po2 and sends a butterfly flock between two trees as he
 * arrives. Start collects the child transforms named butterfly_low, shows only p1_tree, and sets
 * the boy heading to po1. Each frame the boy walks toward endTransform. Near it, particles flash,
 * the tree at that end is hidden, and the flock flies to the other tree's point, where that tree
 * reappears and the flock hides. A click sends the boy back only once both he and the flock have
 * arrived. status goes to Animation_Controller and also picks the net.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mouse_move2 : MonoBehaviour {

	private Transform endTransform;
	private Transform ButterflyEndTransform;
	public GameObject ButterflyGameObject,po1,po2,bf_po1,bf_po2;
	public int status = 0;
    public GameObject Boy, BoyAnimation;
    public GameObject net1, net2;
    public float moveSpeed = 1f;
    public Animation_Controller AC;
    private float dis, dis_bf;
	public GameObject p1_tree ,p2_tree;
	public GameObject Particle1,Particle2,butterfly;
    private ArrayList allButterfly = new ArrayList();
	public bool bf;
	void Start () 
	{
        Transform[] allChild_butterfly = ButterflyGameObject.GetComponentsInChildren<Transform>();
            int a = 0;
            foreach (Transform child in allChild_butterfly) 
            {
                print(child);
               if(child.name == "butterfly_low")
               {
                    allButterfly.Add(child);
                    a++;
               }
            }
        print(a);
		// Status 2 is the walking value, which PlayerMove also sets. Status 1 is set on arrival
		// and shows net1.
		status = 2;
		p1_tree.SetActive (true);p2_tree.SetActive (false);
		butterfly.SetActive (false);
		Particle1.SetActive (false);
		Particle2.SetActive (false);
        endTransform = po1.transform;
		ButterflyEndTransform = bf_po1.transform;
        AC = BoyAnimation.GetComponent("Animation_Controller") as Animation_Controller;
        net1.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
       if(Input.GetMouseButtonDown(0))
       {
          PlayerMove();
       }

        AC.Status(status);

        Boy.transform.LookAt(endTransform);
        // The boy walks at moveSpeed units per second.
        Boy.transform.position = Vector3.MoveTowards(Boy.transform.position, endTransform.position, moveSpeed * Time.deltaTime);
        dis = Vector3.Distance(endTransform.position, Boy.transform.position);
        
        if (status == 1)
        {
            net1.SetActive(true);
            net2.SetActive(false);
        }
        else
        {
            net1.SetActive(false);
            net2.SetActive(true);
        }
        // Under 15 units, and before bf is set, the particle at the current end is switched on:
        // Particle1 for po1, Particle2 otherwise. TreeShow turns it off a second later, and this
        // repeats each frame until the block below sets bf.
        if(dis < 15f)
		{
			if(endTransform == po1.transform && bf == false)
			{
				Particle1.SetActive(true);
				StartCoroutine("TreeShow",Particle1);
			}
			else if(bf == false)
		    {
				Particle2.SetActive(true);
				StartCoroutine("TreeShow",Particle2);
			}
		}
        // The first frame under 10 units sets bf, which fixes the hidden tree and the flock's
        // target until the next accepted click. The flock movement below runs every frame while
        // the boy stays in range.
        if (dis < 10f) 
		{
			if(endTransform == po1.transform && bf == false)
			{
				p1_tree.SetActive(false);
				ButterflyEndTransform = bf_po2.transform;
				status=1;
				bf = true;
				print("1");
			}
			else if(bf == false)
			{
				p2_tree.SetActive(false);
				ButterflyEndTransform = bf_po1.transform;
				status=1;
				bf = true;
				
				print("2");
			}
			butterfly.transform.LookAt (ButterflyEndTransform);
			// The butterflies move at the same speed as the boy.
			butterfly.transform.position = Vector3.MoveTowards(butterfly.transform.position,ButterflyEndTransform.position,moveSpeed * Time.deltaTime);
			foreach(Transform childBF in allButterfly){
                childBF.LookAt(ButterflyEndTransform);
            }
			dis_bf = Vector3.Distance(ButterflyEndTransform.position,butterfly.transform.position);
			// Between 15 and 10 units from its target, the flock flashes the particle at its
			// destination in the same way.
			if(dis_bf < 15f && dis_bf >= 10f && bf== true)
			{
				if(ButterflyEndTransform == bf_po1.transform)
				{
					Particle1.SetActive(true);
					StartCoroutine("TreeShow",Particle1);
				}
				else
				{
					Particle2.SetActive(true);
					StartCoroutine("TreeShow",Particle2);
				}
			}
			// When the flock gets within 10 units, the destination tree is shown and the flock is
			// hidden. Otherwise the flock stays visible while it flies.
			if(dis_bf < 10f && bf== true)
			{
				if(ButterflyEndTransform == bf_po1.transform)
				{
					p1_tree.SetActive(true);
				}
				else
				{
					p2_tree.SetActive(true);
				}
				butterfly.SetActive(false);
			}
			else
			{
				butterfly.SetActive(true);
			}
        }
	}
   
    private void PlayerMove()
    {
        // Both values come from the previous frame. dis_bf is 0 until the flock first moves, so
        // before then only the boy's distance matters.
        if (dis < 10f && dis_bf < 10f)
        {
           // Swapping the end point and clearing bf lets the arrival logic run again at the other
           // end.
           endTransform = endTransform == po1.transform ? po2.transform : po1.transform;
           status = 2;
		   bf = false;
		}
    }
	 /// <summary>
	 /// Started by name with the particle as its single argument. Each call waits one second and
	 /// then hides that particle.
	 /// </summary>
	 IEnumerator TreeShow(GameObject Particle)
	{
		yield return new WaitForSeconds (1f);
		Particle.SetActive (false);
	}
   
}
