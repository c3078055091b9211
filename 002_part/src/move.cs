/*
 * Walks the object through the T_Point waypoints. While b_Move is set, it faces the current
 * waypoint and moves forward 20 units per second. Entering a trigger named T_Point_Name advances
 * the index and sends it to Manger_object as Move_angle. Move_bf switches walking on or off.
 */
using UnityEngine;

public class move : MonoBehaviour
{

    public Transform[] T_Point;

    public bool b_Move;

    public int i_Num;

    public int over_Num;

    public string T_Point_Name;

    public GameObject Manger_object;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if ((b_Move) && (i_Num < over_Num))
        {
            transform.LookAt(T_Point[i_Num]);

            transform.Translate(0, 0, 20 * Time.deltaTime);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        print(other.name + ";" + T_Point_Name);

        // Every waypoint's collider must carry the name T_Point_Name, and any such trigger counts,
        // in whatever order it is touched.
        if (other.name == T_Point_Name)
        {
            i_Num++;

            Manger_object.SendMessage("Move_angle", i_Num);

            // After the last waypoint the walker stops, and the index restarts at 1 rather than 0.
            if (i_Num == over_Num)
            {
                b_Move = false;

                i_Num = 1;
            }
        }
    }


    public virtual void Move_bf(bool bf)
    {
        b_Move = bf;
    }

}
