/*
 * Rotates ration_object about its up axis while cross-fading two groups. The first mouse press
 * starts it. From then on, every frame the object turns at 100 degrees per second, with the
 * direction set by whether the cursor is left or right of the press point. G_forest alpha falls by
 * 0.3 per second and G_City alpha rises by 0.2 per second.
 */
using UnityEngine;

public class rotation_scen5 : MonoBehaviour
{
    Vector2 mouse_pos;
    Vector2 mouse_Spos;
    bool Rotation_ft = false;
	public GameObject ration_object;
	public GameObject[] G_forest;
	public GameObject[] G_City;
	void Start()
	{
		Color New_color1 = new Color(1, 1,1, hidden_alpha);

		
		Color New_color2 = new Color(1, 1,1, show_alpha);


	
		foreach (GameObject forest in G_forest) {
						forest.renderer.material.SetColor ("_Color", New_color1);
				}
		foreach (GameObject city in G_City) {
			city.renderer.material.SetColor ("_Color", New_color2);
				}

		
	}
	float show_alpha=0;
	float hidden_alpha=1;
    void Update()
    {
        mouse_pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            mouse_Spos = Input.mousePosition;
            Rotation_ft = true;
        }
        // Rotation_ft is never cleared here, so rotation and fading continue after the button is
        // released.
        if (Rotation_ft)
        {
            float speed = 100;
            if (mouse_Spos.x > mouse_pos.x)
            {
                ration_object.transform.Rotate(Vector3.up, speed * Time.deltaTime);
            }
            else
            {
                ration_object.transform.Rotate(Vector3.up, -(speed * Time.deltaTime));
            }


        	// Full fade-out takes about 3.3 s and fade-in 5 s. A value can overshoot its bound for
        	// one frame before it is clamped on the next frame.
        	hidden_alpha=hidden_alpha>0?hidden_alpha-0.3f*Time.deltaTime:0;
        	show_alpha=1>show_alpha?show_alpha+0.2f*Time.deltaTime:1;


				Color New_color1 = new Color(1, 1,1, hidden_alpha);

				
				Color New_color2 = new Color(1, 1,1, show_alpha);


			
				foreach (GameObject forest in G_forest) {
								forest.renderer.material.SetColor ("_Color", New_color1);
						}
				foreach (GameObject city in G_City) {
						city.renderer.material.SetColor ("_Color", New_color2);
						}

        }
    }
}
