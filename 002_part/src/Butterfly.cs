/*
 * Moves forward every frame at twice f_Speed. While the static Player.b_Hit is false, it wanders
 * and takes a random heading and a speed of 10 to 15 whenever f_Timer runs out. Once b_Hit is
 * true, it turns level toward T_Point at speed 50.
 */
using UnityEngine;

public class Butterfly : MonoBehaviour {

    public float f_Speed;
    public float f_Timer;
    public Transform T_Point;

    // Use this for initialization
    void Start ()
    {
        f_Speed = Random.Range(10f, 15f);

        
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.Translate(0, 0, f_Speed * Time.deltaTime*2);

        if (Player.b_Hit == false)
        {
            f_Timer -= Time.deltaTime;

            if (f_Timer <= 0)
            {
                f_Timer = Random.Range(10f, 15f);

                transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
                f_Speed = Random.Range(10f, 15f);

            }
        }
        else 
        {
            transform.LookAt(new Vector3(T_Point.position.x, transform.position.y, T_Point.position.z));
            f_Speed = 50;
        }

        

	}

    /// <summary>
    /// Zeroing the timer makes the next wandering frame pick a new heading, speed and timer at
    /// once.
    /// </summary>
    void Free()
    {
        f_Timer = 0;
    }
}
