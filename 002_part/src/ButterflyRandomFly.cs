/*
 * Wanders the object across the x–z plane, always moving forward at f_Speed. Each time it leaves
 * the box it turns round once. When f_Timer runs out, it takes a random heading, a new speed and a
 * 3 to 5 second timer.
 */
using UnityEngine;

public class ButterflyRandomFly : MonoBehaviour
{
    public float f_XRange1;
    public float f_XRange2;
    public float f_YRange1;
    public float f_YRange2;

    public float f_MaxSpeed;
    public float f_MinSpeed;

    private float f_Timer;
    private float f_Speed;

    bool b_Return;

    // Use this for initialization
    void Start()
    {
        f_Timer = Random.Range(0, 6);
        f_Speed = Random.Range(f_MinSpeed, f_MaxSpeed);

        transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
    }

    // Update is called once per frame
    void Update()
    {
        f_Timer -= Time.deltaTime;

        // The box is open on every side and needs f_XRange1 above f_XRange2 and f_YRange1 above
        // f_YRange2; the Y fields bound world z.
        if ((transform.position.x < f_XRange1 && transform.position.x > f_XRange2 && transform.position.z < f_YRange1 && transform.position.z > f_YRange2) == true)
        {
            transform.Translate(0, 0, f_Speed * Time.deltaTime);
            b_Return = false;
        }
        else if (b_Return == false)
        {
            transform.Rotate(0, 180, 0);
            f_Timer = Random.Range(3, 6);

            b_Return = true;
            print("Q");
            transform.Translate(0, 0, f_Speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(0, 0, f_Speed * Time.deltaTime);
        }


        if (f_Timer <= 0)
        {
            transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
            f_Timer = Random.Range(3, 6);
            f_Speed = Random.Range(f_MinSpeed, f_MaxSpeed);
            b_Return = false;
        }
    }
}
