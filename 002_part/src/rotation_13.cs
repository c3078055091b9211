/*
 * Turns ration_object from mouse drags. A mostly horizontal drag spins it about the up axis at a
 * rate that grows with drag length. A mostly vertical drag starts a flip about the x axis, during
 * which butteefly_bf is sent to the butterfly every frame. test holds the drag direction, and
 * oldangles records whether the last flip ended at 180 or 360 so the next flip ends at the other.
 */
using UnityEngine;

public class rotation_13 : MonoBehaviour {

	private Vector2 mouse_pos;
	private Vector2 mouse_Spos;
	public GameObject ration_object;
	public bool bf;
	public bool bf2;
	public GameObject butterfly;
	private float dist;
	private float dist2;
	public int test;


	public int oldangles = 360;


	void Start () {
	
	}

	void Update () {
		
		
		mouse_pos = Input.mousePosition;
		
		// New presses are ignored while a flip is running, so a flip cannot be interrupted.
		if (Input.GetMouseButtonDown (0)&&!bf2)
		{
			mouse_Spos = Input.mousePosition;
			bf = true;
		}
		if (Input.GetMouseButtonUp (0))
		{
			mouse_Spos = Vector2.zero;
			bf = false;
		}

		dist = Vector2.Distance (mouse_Spos, mouse_pos);
		
		if (bf)
		{
			
			// When the x and y offsets are equal, neither branch runs, so a press without movement
			// does nothing.
			if(Mathf.Abs(mouse_pos.x - mouse_Spos.x) > Mathf.Abs(mouse_pos.y - mouse_Spos.y))
			{
				print (1);
				if (mouse_Spos.x > mouse_pos.x) 
				{
					ration_object.transform.Rotate (Vector3.up, dist / 10 * Time.deltaTime);
				}
				else
				{
					ration_object.transform.Rotate (Vector3.up, -(dist / 10 * Time.deltaTime));
				}
				
				
			}
			else if (Mathf.Abs(mouse_pos.x - mouse_Spos.x) < Mathf.Abs(mouse_pos.y - mouse_Spos.y))
			{
				
				if (mouse_Spos.y  > mouse_pos.y) 
				{
					test = 1;
					
				}
				else
				{
					test = 2;
					
				}
				// dist2 starts at 95 and drops by 5 per second, so a flip cannot end during its
				// first second, before dist2 falls below 90.
				dist2 = 95;
				bf2 = true;
				bf = false;
				
			}
		}
		if(bf2)
		{
			dist2 -= 5 * Time.deltaTime;
			butterfly.SendMessage("butteefly_bf");
			float angles = ration_object.transform.eulerAngles.x;
			// A reading of exactly 0 becomes 360, so the end checks near 355 still see it.
			if (0 >= angles) 
			{
				angles += 360;
			}
			
			if (test == 1) 
			{
				ration_object.transform.Rotate (-Vector3.right*90  * Time.deltaTime);
				if(angles > 355&&dist2 < 90 && oldangles == 360)
				{
					print (angles + ";"+ oldangles);
					// Ending a flip snaps to an exact angle and swaps oldangles, which selects the
					// other end check the next time.
					ration_object.transform.eulerAngles = new Vector3(180,0,0);
					bf2 = false;
					
					oldangles = 180;
				}
				else if (angles > 355 && dist2 < 90 && oldangles == 180)
				{
					
					ration_object.transform.eulerAngles = new Vector3(360,0,0);
					bf2 = false;
					oldangles = 360;
				}
				
			}
			if (test == 2) 
			{
				
				print (angles + ";"+ oldangles);
				ration_object.transform.Rotate (Vector3.right *90  * Time.deltaTime);
				
				if (angles > 0 && 10 > angles &&dist2 < 90&& oldangles == 360) 
				{
					print (angles + ";"+ oldangles);
					ration_object.transform.eulerAngles = new Vector3(180,0,0);
					bf2 = false;
					oldangles = 180;
				}
				else if (angles > 355 && dist2 < 90 && oldangles == 180)
				{
					
					ration_object.transform.eulerAngles = new Vector3(360,0,0);
					bf2 = false;
					oldangles = 360;
				}
			}
		}
	}
}
