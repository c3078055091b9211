/*
 * Once butteefly_bf sets bf, this object steers through the traget_obj waypoints in order and
 * advances when it is within 0.3 units of one. After the last waypoint it stops and returns to the
 * position Start recorded.
 */
using UnityEngine;

public class Butterfly_Move_scene13 : MonoBehaviour {

	public GameObject[] traget_obj;
	public int traget_nm;
	public float speed;
	private float dis;
	private Vector3 start_obj_pos;
	private bool bf;

	// Use this for initialization
	void Start () {
		start_obj_pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (bf)
		{
			transform.LookAt (traget_obj [traget_nm].transform);
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
			dis = Vector3.Distance (transform.position, traget_obj [traget_nm].transform.position);
			
			if (0.3 >= dis) 
			{
				// With three waypoints, indices 0 and 1 advance to the next, and reaching index 2
				// ends the flight and resets traget_nm to 0.
				if (traget_obj.Length - 1 > traget_nm) 
				{
					traget_nm += 1;
					
				} 
				else
				{
					bf = false;
					transform.position = start_obj_pos;
					traget_nm = 0;
					
				}
			}
		}
		
	}
	
	void butteefly_bf ()
	{
		print ("bf");
		if(!bf)
		bf = true;
		
	}
}
