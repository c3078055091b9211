/*
 * Moves the object through the waypoints in target_Array. While it is farther than maxDistance
 * from the current waypoint it steps forward and turns to face it; once in range it advances
 * target_nm, wrapping past the last index to 0.
 */
using UnityEngine;

public class AI_Scene27 : MonoBehaviour {

	public float rotationSpeed;
	public float moveSpeed;
	public float maxDistance;
	private float Distance;
	public Transform[] target_Array;
	private Transform target;
	public int target_nm;
		
	void  Start (){
		

		
	}
	
	void  Update (){
		FollowTarget ();
	}
	void FollowTarget(){
		Distance = Vector3.Distance(target_Array[target_nm].position,transform.position);

		if(Distance > maxDistance)//檢查是否追蹤的最遠距離
		{
			// The step uses last frame's heading; the turn below applies from the next frame.
			transform.position += transform.forward * moveSpeed * Time.deltaTime;//往前
			transform.rotation = Quaternion.LookRotation(target_Array[target_nm].position - transform.position);//轉向看著玩家
		}else{
			if(maxDistance>Distance){
				if(target_Array.Length > target_nm){
					target_nm ++;
				}
				if(target_nm >= target_Array.Length){
					target_nm = 0;
				}
			}
		}
		

		
	}
	
}
