/*
 * Drags a raycast-picked object across the ground plane. While the left button is held, the object
 * follows the mouse, with screen x mapped to world x and screen y to world z, kept at y = 0 and
 * shrunk to 80% until release.
 */
using UnityEngine;

public class MoveObject_scene3 : MoveObject {

	public int x;
	public int y;
	public float DisX;
	public float DisY;
	public Vector3 oldlocalScale;
	public override void Start()
	{
		base.Start ();
	}
	
	public override void Update()
	{
		base.Update ();
	}

	public override void mouseRay()
	{
		RaycastHit hit;
		                           
		Ray ray=camera.ScreenPointToRay(Input.mousePosition);
		prePos=Input.mousePosition;
		Debug.DrawRay(ray.origin, ray.direction * rayDistance, Color.yellow);
		if (Physics.Raycast(ray, out hit, rayDistance) && Input.GetKey (KeyCode.Mouse0))
		{
			// The null check keeps the first picked object for the whole drag, even if the ray
			// later hits another one.
			if(hit.collider.gameObject.tag!="ExceptionObject"&& HitGameObject== null)
			{
				HitGameObject=hit.collider.gameObject;
				// The stored offset keeps the object from jumping to the cursor. For example, an
				// object at x=5 with the cursor at x=300 gives DisX=-295.
				DisX=HitGameObject.transform.position.x-prePos.x;
				DisY=HitGameObject.transform.position.z-prePos.y;
				print(HitGameObject.transform.position.z+":"+prePos.y);
				oldlocalScale=HitGameObject.transform.localScale;
				HitGameObject.transform.localScale=new Vector3(HitGameObject.transform.localScale.x*0.8f,HitGameObject.transform.localScale.y*0.8f,HitGameObject.transform.localScale.z*0.8f);
			}
		}
		if(HitGameObject!=null)
		{
			HitGameObject.transform.position=new Vector3(prePos.x+DisX, 0, prePos.y+DisY);
		}

		
		if(Input.GetKeyUp (KeyCode.Mouse0))
		{
			if(HitGameObject!=null)
			{
				// Restores the scale saved at pick-up, undoing the 80% shrink.
				HitGameObject.transform.localScale=oldlocalScale;
				
			}
			HitGameObject=null;
		}
		
	}

	
}
