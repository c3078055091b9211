/*
 * Draws target_Array in the scene view as a closed gray loop, joining each point to the next and
 * the last back to the first.
 */
using UnityEngine;
using System.Timers;

public class trage : MonoBehaviour
{
	public Transform[] target_Array; 

	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}
	void OnDrawGizmos()
	{
		if (target_Array.Length >= 2) {
			for (int i=0; target_Array.Length>i; i++) {
				
				// With three targets this draws 0–1, 1–2 and 2–0; fewer than two draws nothing.
				if (target_Array.Length > i + 1) {
					Debug.DrawLine (target_Array [i].position, target_Array [i + 1].position, Color.gray);
				} else {
					Debug.DrawLine (target_Array [i].position, target_Array [0].position, Color.gray);
				}
				
			}
		}

	}
}
