/*
 * Turns ration_object from mouse drags. A mostly horizontal drag spins it about its up axis, and a
 * mostly vertical drag starts a flip about the x axis at 90 degrees per second. A dist2 of 10
 * marks a flip in progress, flipStep decides where the flip stops, and presses are ignored while
 * bf2 is set.
 */
using UnityEngine;

public class rotation_scene13 : MonoBehaviour
{
		
		
		private Vector2 mouse_pos;
		private Vector2 mouse_Spos;
		public GameObject ration_object;
		private bool bf;
		private bool bf2;
		public GameObject butterfly;
		private float dist;
		private float dist2;
		private int flipStep;
		
		void Start ()
		{
		
		}
		
		void Update ()
		{
				
		
				mouse_pos = Input.mousePosition;
		
				if (Input.GetMouseButtonDown (0)&&!bf2)
						{
						mouse_Spos = Input.mousePosition;
						bf = true;
						}
				// Releasing clears the press point, so bf stays false until the next press that is
				// accepted.
				if (Input.GetMouseButtonUp (0)) {
						mouse_Spos = Vector2.zero;
						bf = false;
				}

				dist = Vector2.Distance (mouse_Spos, mouse_pos);
		
				if (bf) 
						{
						// Example: press at (200, 100) with the mouse at (150, 110). The x offset
						// of 50 beats the y offset of 10, and the press is right of the mouse, so
						// the object turns positively by dist / 10, about 5.1 degrees per second.
						if (Mathf.Abs (mouse_pos.x - mouse_Spos.x) > Mathf.Abs (mouse_pos.y - mouse_Spos.y)) 
								{
									if (mouse_Spos.x > mouse_pos.x) 
									{
										ration_object.transform.Rotate (Vector3.up, dist / 10 * Time.deltaTime);
									} 
									else 
									{
										ration_object.transform.Rotate (Vector3.up, -(dist / 10 * Time.deltaTime));
									}
								}
			else if (Mathf.Abs (mouse_pos.x - mouse_Spos.x) < Mathf.Abs (mouse_pos.y - mouse_Spos.y)) 
					{
										// Each vertical swipe advances the step: 1 flips forward
										// to 180, 2 turns on to 0 and resets flipStep.
										flipStep ++;
										// Here dist2 serves only as a running flag: 10 means a
										// flip is active, and 0 ends it.
										dist2 = 10;
										bf2 = true;
										bf = false;
					}
			}
				if (dist2 == 10) 
				{
						if (flipStep == 1) 
						{
								ration_object.transform.Rotate (Vector3.right*90  * Time.deltaTime) ;
								if (ration_object.transform.eulerAngles.x >= 180) 
								{
										dist2 = 0;
										bf2 = false;
										ration_object.transform.eulerAngles = new Vector3 (180, 0, 0);
								}
						} 
						else if (flipStep == 2) 
						{
								ration_object.transform.Rotate (Vector3.right * 90 * Time.deltaTime);
								
								// Both steps rotate the same way about x. The second step ends
								// only when the reading is at least 350 and the check below
								// passes, and then it resets to zero rotation.
								if (ration_object.transform.eulerAngles.x >= 350)
								{
										// The swing back is only accepted once the object's up side
										// points up again, so it stops upright and not mirrored.
										if (ration_object.transform.up.y > 0) 
										{
												ration_object.transform.eulerAngles = Vector3.zero;
												flipStep = 0;
												dist2 = 0;
												bf2 = false;
										}
								}
						} 
				}
		}
}
