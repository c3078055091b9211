/*
 * Spins a tapped object to fade between three scenery sets. A press on a collider not tagged
 * ExceptionObject picks it. While the button is held, the object turns about world up at a speed
 * set by how far the pointer has moved from where the press began. Each 120° sector of the
 * object's Y angle drives the alpha of one group's _Color, and the other two groups are set
 * transparent. Releasing the button drops the picked object and the drag origin.
 */
using UnityEngine;

public class rotation_scen8 : MonoBehaviour
{

    private Vector2 mouse_pos;

    private Vector2 mouse_Spos;

    private bool Rotation_ft;

    public GameObject ration_object;

    public Camera camera;

    public GameObject[] forest_city;

    public GameObject[] city;

    public GameObject[] forest;

    public float show_cunt1;

    public float rayDistance = 1000;

    public Color color1;

    public Color color2;

    public Color color3;

    public float Y_Angle;

    private void Start()
    {
        // Start matches the resting state: forest fully opaque, forest_city and city invisible.
        color1 = new Color(1f, 1f, 1f, 1f);

        color2 = new Color(1f, 1f, 1f, 0f);

        color3 = new Color(1f, 1f, 1f, 0f);

        foreach (GameObject item in forest)
        {
            item.renderer.material.SetColor("_Color", color1);
        }

        foreach (GameObject item in forest_city)
        {
            item.renderer.material.SetColor("_Color", color2);
        }

        foreach (GameObject item in city)
        {
            item.renderer.material.SetColor("_Color", color3);
        }
    }



    private void Update()
    {
        RaycastHit hit;

        Ray ray = camera.ScreenPointToRay(Input.mousePosition);

        Debug.DrawRay(ray.origin, ray.direction * rayDistance, Color.yellow);

        // Picking happens only on the press frame, within rayDistance. That is the same frame on
        // which mouse_Spos is recorded below.
        if ((Physics.Raycast(ray, out hit, rayDistance)) && (Input.GetKeyDown(KeyCode.Mouse0)) && (hit.collider.gameObject.tag != "ExceptionObject"))
        {
            ration_object = hit.collider.gameObject;
        }

        mouse_pos = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            mouse_Spos = Input.mousePosition;

            Rotation_ft = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            mouse_Spos = new Vector2();

            Rotation_ft = false;

            ration_object = null;
        }

        if (Rotation_ft && ration_object != null)
        {
            // The spin speed in degrees per second equals the pointer's pixel distance from the
            // press point. Dragging 90 px away spins at 90°/s, and returning to the press point
            // stops the spin.
            float dis = Vector2.Distance(mouse_Spos, mouse_pos);

            ration_object.transform.Rotate(Vector3.up, dis * Time.deltaTime);

            // eulerAngles.y lies in [0, 360). An angle of exactly 0 falls in no sector, so the
            // colours are left unchanged on that frame.
            Y_Angle = ration_object.transform.eulerAngles.y;

            color1 = new Color(1f, 1f, 1f, 1f);

            color2 = new Color(1f, 1f, 1f, 0f);

            color3 = new Color(1f, 1f, 1f, 0f);

            if ((Y_Angle > 0f) && (Y_Angle <= 120f))
            {
                // alpha = |(1 - a/60)² - 1|. At a = 0 it is 0, at 30 it is 0.75, at 60 it peaks at
                // 1, at 90 it is 0.75 and at 120 it is back to 0. Each set is therefore fully
                // visible only in the middle of its sector.
                show_cunt1 = Mathf.Abs((1f - (Y_Angle / 60f)) * (1f - (Y_Angle / 60f)) - 1f);

                color1 = new Color(1f, 1f, 1f, show_cunt1);

                color2 = new Color(1f, 1f, 1f, 0f);

                color3 = new Color(1f, 1f, 1f, 0f);

                foreach (GameObject item in forest)
                {
                    item.renderer.material.SetColor("_Color", color1);
                }

                foreach (GameObject item in forest_city)
                {
                    item.renderer.material.SetColor("_Color", color2);
                }

                foreach (GameObject item in city)
                {
                    item.renderer.material.SetColor("_Color", color3);
                }
            }

            if ((Y_Angle > 120f) && (Y_Angle <= 240f))
            {
                // The same curve shifted by 120°. It applies to forest_city, and the other two
                // groups are hidden.
                show_cunt1 = Mathf.Abs((1f - ((Y_Angle - 120f) / 60f)) * (1f - ((Y_Angle - 120f) / 60f)) - 1f);

                color2 = new Color(1f, 1f, 1f, show_cunt1);

                color1 = new Color(1f, 1f, 1f, 0f);

                color3 = new Color(1f, 1f, 1f, 0f);

                foreach (GameObject item in forest)
                {
                    item.renderer.material.SetColor("_Color", color1);
                }

                foreach (GameObject item in forest_city)
                {
                    item.renderer.material.SetColor("_Color", color2);
                }

                foreach (GameObject item in city)
                {
                    item.renderer.material.SetColor("_Color", color3);
                }
            }

            if ((Y_Angle > 240f) && (Y_Angle <= 360f))
            {
                // The same curve shifted by 240°. It applies to city.
                show_cunt1 = Mathf.Abs((1f - ((Y_Angle - 240f) / 60f)) * (1f - ((Y_Angle - 240f) / 60f)) - 1f);

                color3 = new Color(1f, 1f, 1f, show_cunt1);

                color1 = new Color(1f, 1f, 1f, 0f);

                color2 = new Color(1f, 1f, 1f, 0f);

                foreach (GameObject item in forest)
                {
                    item.renderer.material.SetColor("_Color", color1);
                }

                foreach (GameObject item in forest_city)
                {
                    item.renderer.material.SetColor("_Color", color2);
                }


                foreach (GameObject item in city)
                {
                    item.renderer.material.SetColor("_Color", color3);
                }
            }
        }
    }

}
