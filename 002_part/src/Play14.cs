/*
 * On a left click that hits the object named single_tree_P14, plays that tree's animation and
 * scatters every G_Butterfly object around it.
 */
using UnityEngine;

public class Play14 : MonoBehaviour {
	public GameObject[] G_Butterfly;
	public GameObject hitObject;
	
	void Start () {
		
	}
	
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000)) {
				if(hit.transform.name == "single_tree_P14")
				{
					hitObject = hit.transform.gameObject;
					hitObject.transform.animation.Play();
					for(int i= 0;i < G_Butterfly.Length ; i ++)
					{
						G_Butterfly[i].SetActive(true);
						// Each butterfly is placed up to 0.5 units off the tree on x and y, at the
						// tree's depth. It is then sent A with the tree, which case1 stores as
						// Start_object.
						G_Butterfly[i].transform.position = new Vector3(hitObject.transform.position.x + Random.Range(-0.5f,0.5f),hitObject.transform.position.y + Random.Range(-0.5f,0.5f),hitObject.transform.position.z);
						G_Butterfly[i].SendMessage("A",hitObject);
					}
				}
			}
		}
	}
}
