/*
 * Picks an object with a left-click raycast. While the button is held, each frame moves it toward
 * the world point under the pointer at the object's own z, at most maxSpeed units per frame.
 * Releasing the button clears the selection.
 */
using UnityEngine;
public class MoveObject_scene4 : MoveObject
{

	public override void Start ()
	{
		base.Start ();
	}
	
	public override void Update ()
	{
		base.Update ();
	}

	public override void mouseRay()
	{
		print ("2");
		RaycastHit hit;
		                           
		Ray ray=camera.ScreenPointToRay(Input.mousePosition);
		prePos=Input.mousePosition;
		Debug.DrawRay(ray.origin, ray.direction * rayDistance, Color.yellow);
		if (Physics.Raycast(ray, out hit, rayDistance) && Input.GetKeyDown (KeyCode.Mouse0))
		{
				if(hit.collider.gameObject.tag!="ExceptionObject")
				HitGameObject=hit.collider.gameObject;
		}
		if(Input.GetKeyUp (KeyCode.Mouse0))
		{
			HitGameObject=null;
		}

		
		if(HitGameObject)
		{
			TowardTarget(HitGameObject);
		}
		
	}

	public override void TowardTarget (GameObject gameobject)
	{
		print ("3");
		// ScreenToWorldPoint uses the given z as the distance from Camera.main.
		Vector3 target = Camera.main.ScreenToWorldPoint (new Vector3 (prePos.x, prePos.y, gameobject.transform.position.z));
		gameobject.transform.position = Vector3.MoveTowards (gameobject.transform.position, target, maxSpeed);
	
	}
}
