/*
 * Flies this object toward End_object with a vertical bob, then back toward Start_object, and
 * deactivates it on arrival. The A message sets Start_object, and Start picks a speed between 40
 * and 70.
 */
using UnityEngine;

public class case1 : MonoBehaviour {

	public float speed = 0f;
	public GameObject Start_object;
    public GameObject End_object;

    public Vector3 exp_pos;
	public bool exp_action_bool;
	
	private float exp_dis;
	private float end_dis;

	private Vector3 this_object_screen_pos;
	private Vector3 world;
	private Vector3 rand_pos;
	private float rand;
	
	void Start () 
	{
		exp_action_bool = false;
		this_object_screen_pos = Camera.main.WorldToScreenPoint(this.transform.position);
		speed = Random.Range(40f, 70f);
	}


	void Update ()
	{
		this_object_screen_pos = Camera.main.WorldToScreenPoint(this.transform.position);
		exp_dis = Vector3.Distance (this.transform.position, exp_pos);
		end_dis = Vector3.Distance (this.transform.position, End_object.transform.position);

		// PingPong gives a height offset that sweeps from 0 to 4 and back every 2 seconds. It is
		// added to the target's y so the flight path bobs.
		rand = Mathf.PingPong(Time.time * 4, 4);

		if (exp_action_bool)
		{
			// Within 3 units of the return point the object is deactivated, which also stops its
			// Update.
			if (exp_dis < 3)
			{
				if(exp_action_bool)
				{
					this.gameObject.SetActive(false);
				}
				exp_action_bool = false;
			} 
			else
		    {
				rand_pos = exp_pos;
				rand_pos.y += rand;
			}
		}
		else 
		{
			// Within 3 units of End_object the return leg begins, and exp_pos is fixed to
			// Start_object's position at that moment.
			if(end_dis < 3 )
			{
				exp_pos = Start_object.transform.position;
				exp_action_bool = true;
			}
			else
			{
				rand_pos = End_object.transform.position;
				rand_pos.y += rand;
			}
		}
		this.transform.LookAt (rand_pos);
		this.transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}
	void A(GameObject startObject)
	{
		Start_object = startObject;
	}
	
}
