/*
 * Runs a shape-matching round. When an object named in TrageObjectNM enters the trigger, it is
 * hidden and its "_shape" renderer under p4/picture_puzzle_p4 is shown, raising NowNUM. Start
 * records the starting positions of oldObj. Once DemandNUM matches are made, OnGUI offers a
 * restart button that restores and reactivates every object, hides the shapes and clears the
 * count. FT starts true; after a restart clears it, the next completed round makes Update snap the
 * objects back and call AC.Status(2), setting FT again.
 */
using UnityEngine;
using System.Collections;

public class collder_scene4 : MonoBehaviour
{
	public Transform explosionPrefab;
	public string[] TrageObjectNM;
	public int DemandNUM;
	public int NowNUM;
	public int SceneNUM;


	public GameObject TEHidden_Objects;
	public GameObject Animation_player;
	
	public Animation_Controller AC;

	

	public Transform[] oldObj;
	
	//获取物体当前位置
	public Vector3[]  oldObjPos;
	

	public  GameObject[] prefeb;


	private bool FT =true;
	public float baseHeight=628;
	public float baseWidth=1190;
	public float pop;
	public float ProportionW;
	public float ProportionH;
	private void Awake(){

		
		
		
		
		ProportionW=Screen.width/baseWidth;
		ProportionH=Screen.height/baseHeight;
		pop=ProportionW>ProportionH?ProportionW:ProportionH;
	}
	void Start ()
	{
		AC=Animation_player.GetComponent("Animation_Controller") as  Animation_Controller;

		for(int i=0;i<oldObj.Length;i++)
		{
		
				// oldObjPos must already hold at least oldObj.Length entries, because it is
				// assigned by index and not resized.
				oldObjPos[i]=oldObj[i].position;

		}
	
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(NowNUM==DemandNUM&& FT==false)
		{
			int restored=0;
			for(int i=0;i<oldObj.Length;i++)
			{
			
				oldObj[i].position=oldObjPos[i];
				if(oldObj[i].position==oldObjPos[i])
				{
					restored++;
				}
				print(DemandNUM+":"+restored+":"+oldObj.Length);
				if(DemandNUM==restored)
				{
					
					
					FT=true;
					AC.Status(2);
				}
				
			}

		}
		
		
		
	}
	
	public void OnGUI()
	{

		if(FT&& DemandNUM==NowNUM)
		{
			// The button size scales with pop, so it grows on screens larger than 1190×628.
			if(GUI.Button(new Rect(10,30,100*pop,80*pop),"重新開始"))
			{
				for(int i=0;i<oldObj.Length;i++)
				{
					print(i);
					oldObj[i].position=oldObjPos[i];
					oldObj[i].gameObject.SetActive(true);
					
					
					string hid = "p4/picture_puzzle_p4/"+ oldObj[i].gameObject.name+"_shape";
					TEHidden_Objects =GameObject.Find(hid);
					TEHidden_Objects .renderer.enabled = false;
					
					
				}
				NowNUM=0;
				FT=false;
			}
		}
	
	}


	IEnumerator OnReset(){
		yield return new WaitForSeconds(2);
		Application.LoadLevel(0);


	}


	public void OnTriggerEnter(Collider col)
	{
		
		
		
		if(DemandNUM>NowNUM)
		{
			for(int  i=0;i<TrageObjectNM.Length;i++)
			{
				if(col.gameObject.name==TrageObjectNM[i])
				{  
					// oldObjPos is indexed by position in TrageObjectNM, so the two arrays must
					// list the objects in the same order.
					col.gameObject.transform.position= oldObjPos[i];
					col.gameObject.SetActive(false);
					
					string hid = "p4/picture_puzzle_p4/"+ col.gameObject.name+"_shape";
					TEHidden_Objects =GameObject.Find(hid);
					TEHidden_Objects .renderer.enabled = true;
					
					NowNUM++;
					
					
				}
			}
		}
		
	}
}
