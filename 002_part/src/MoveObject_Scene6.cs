/*
 * Places picked objects onto TagObject. Start spawns TageObjectNuM prefab copies and records them.
 * A left-click raycast selects one not yet on TagObject, and releasing the button moves it to
 * TagObject, parents it there, removes its ButterflyRandomFly component and counts it. Each
 * placement sets Animator_FT, so the next Update calls AC.Status(1) once. When the count equals
 * TageObjectNuM, OnGUI shows a restart button that destroys the recorded copies, spawns new ones
 * and resets NowNum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MoveObject_Scene6 : MoveObject {

	 
	public GameObject TagObject;

	public GameObject Animation_player;
	public Animation_Controller AC;
	public bool Animator_FT;

	
	public int TageObjectNuM;
	public int NowNum;
	public int SceneNUM;
	public GameObject prefab;

	
	public float pop;
	public float ProportionW;
	public float ProportionH;
	public float baseHeight=628;
	public float baseWidth=1190;
	//控制生成
	private List< GameObject> objects = new List<GameObject>();
	private void Awake(){
		ProportionW=Screen.width/baseWidth;
		ProportionH=Screen.height/baseHeight;
		
		pop=ProportionW>ProportionH?ProportionW:ProportionH;
	}	
	public void Regeneration(){
		for(int i=0; i<TageObjectNuM; i++){
			GameObject copy = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
			copy.transform.parent=this.transform;
			// All copies spawn at the same local point (-3, -1, -0.5) with scale 3.
			copy.transform.localPosition=new Vector3(-3,-1,-0.5f);
			copy.transform.localScale=new Vector3(3,3,3);
			objects.Add(copy);

			

			
		}

	}
	public override void Start()
	{

		Regeneration ();
		base.Start ();
		AC=Animation_player.GetComponent("Animation_Controller") as  Animation_Controller;
	}
	
	public override void Update()
	{
		// AC is looked up again every frame, and the null check below skips the call when
		// Animation_player has no such component.
		AC=Animation_player.GetComponent("Animation_Controller") as  Animation_Controller;
		base.Update ();
		
		if(Animator_FT&& AC!= null )
		{
			AC.Status(1);
			Animator_FT=false;
		}
	}
	
	public override void mouseRay()
	{
		RaycastHit hit;
		
		Ray ray=camera.ScreenPointToRay(Input.mousePosition);
		prePos=Input.mousePosition;
		Debug.DrawRay(ray.origin, ray.direction * rayDistance, Color.yellow);
		if (Physics.Raycast(ray, out hit, rayDistance) )
		{
			print (2);
			if(Input.GetKeyDown (KeyCode.Mouse0))
				if(hit.collider.gameObject.tag!="ExceptionObject" && hit.collider.transform.parent!=TagObject.transform)
					HitGameObject=hit.collider.gameObject;
			
		}
		
		if(Input.GetKeyUp (KeyCode.Mouse0))   // 当鼠标松开时才把物体放到TagObject的位置
		{
			if(HitGameObject!=null)
			{
				Animator_FT=true;
				HitGameObject.transform.position= TagObject.transform.position;

				// Parenting to TagObject makes the placed object follow TagObject from then on.
				HitGameObject.transform.parent= TagObject.transform;
				DestroyObject(HitGameObject.GetComponent<ButterflyRandomFly>());

				
				HitGameObject=null;
				NowNum++;
			}
		} 

	}
	public void OnGUI(){
		if(TageObjectNuM==NowNum)
		{if(GUI.Button(new Rect(10,30,100*pop,80*pop),"重新開始"))
			{
				foreach( GameObject copy in objects)
				{
					DestroyObject(copy); 
				}

				// This empties the list only because it holds exactly TageObjectNuM entries from
				// the last Regeneration, so TageObjectNuM must not change between rounds.
				objects.RemoveRange(0,TageObjectNuM);
				Regeneration();
				NowNum=0;
			}}} 
	IEnumerator OnReset(){
		yield return new WaitForSeconds(2);
		Application.LoadLevel(1);}
}
