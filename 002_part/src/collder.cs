/*
 * Counts matches in a drop zone. When a collider whose name is in TrageObjectNM enters the
 * trigger, it is destroyed, NowNUM rises, and the reward model with that number is scaled up. Once
 * NowNUM reaches DemandNUM, Update resets the count, and Regeneration spawns DemandNUM fresh
 * prefab copies and hides all five models again.
 */
using UnityEngine;

public class collder : MonoBehaviour
{
	public Transform explosionPrefab;
	public string[] TrageObjectNM;
	public int DemandNUM;
	public int NowNUM;
	public int SceneNUM;

	public GameObject show_model1;
	public GameObject show_model2;
	public GameObject show_model3;
	public GameObject show_model4;
	
	public GameObject show_model5;

	public GameObject prefab;
	public void Regeneration(){
		for(int i=0; i<DemandNUM; i++){
		GameObject copy = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		copy.transform.parent=this.transform;
		// Spawn points are random within ±2 on local x and z, at local height 0.8.
		copy.transform.localPosition=new Vector3(Random.Range(-2f,2f),0.8f,Random.Range(-2f,2f));
		copy.transform.localScale=new Vector3(50,50,50);
		show_model1.transform.localScale=Vector3.zero;
		show_model2.transform.localScale=Vector3.zero;
		show_model3.transform.localScale=Vector3.zero;
		show_model4.transform.localScale=Vector3.zero;
		show_model5.transform.localScale=Vector3.zero;
		}
		}
	// Use this for initialization
	void Start ()
	{
	Regeneration ();
		

		show_model1.transform.localScale=Vector3.zero;
		show_model2.transform.localScale=Vector3.zero;
		show_model3.transform.localScale=Vector3.zero;
		show_model4.transform.localScale=Vector3.zero;
		show_model5.transform.localScale=Vector3.zero;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// This runs per frame, not in the trigger, so the round resets on the frame after the last
		// match.
		if(DemandNUM==NowNUM)
		{NowNUM=0;
			Regeneration();}

	}
	public virtual void OnTriggerEnter(Collider col)
	{
		Debug.Log(col.gameObject.name); 
		if(DemandNUM>NowNUM)
		{
			for(int  i=0;i<TrageObjectNM.Length;i++)
			{
				// Names must match exactly. A name listed twice in TrageObjectNM counts one object
				// twice.
				if(col.gameObject.name==TrageObjectNM[i])
				{
					Destroy(col.gameObject);
					NowNUM++;
				}
			}
		}

		// Models already shown stay at scale 6, so after the third match models 1–3 are visible.
		// Counts above 5 show nothing new.
		if(NowNUM==1)
		{
			show_model1.transform.localScale=new Vector3(6,6,6);
		}
				if(NowNUM==2)
		{
			show_model2.transform.localScale=new Vector3(6,6,6);
		}
				if(NowNUM==3)
		{
			show_model3.transform.localScale=new Vector3(6,6,6);
		}

						if(NowNUM==4)
		{
			show_model4.transform.localScale=new Vector3(6,6,6);
		}
								if(NowNUM==5)
		{
			show_model5.transform.localScale=new Vector3(6,6,6);
		}
			
	}

}
