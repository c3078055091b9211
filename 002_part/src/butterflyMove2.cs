/*
 * While b_Move is set, flies this object back and forth between T_Point_Start and T_Point_END at
 * 40 units per second. It swaps targets when its trigger touches the current one.
 */
using UnityEngine;

public class butterflyMove2 : MonoBehaviour {
    public int i_Num;
    public Transform T_Point_Start, T_Point_END, T_Point;
    public bool b_Move = true;
	// Use this for initialization
	void Start () {
        T_Point = T_Point_END;
	}
	
	// Update is called once per frame
	void Update () {
        if (b_Move)
        {
            transform.LookAt(T_Point);
            transform.Translate(0, 0, 40 * Time.deltaTime);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == T_Point.gameObject)
            T_Point = T_Point == T_Point_Start ? T_Point_END : T_Point_Start;
    }
}
