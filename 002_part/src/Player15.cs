/*
 * Plays a clip chosen by which of three clickable objects is hit, and cycles three G_Button
 * objects in a half-second flash loop. While the left button is held, it also spins ration_object
 * about its forward axis at a speed that grows with the distance from the press point to the
 * current mouse position.
 */
using UnityEngine;
using System.Collections;

public class Player15 : MonoBehaviour {
    public GameObject[] G_Button;
    private int i_Num;

    private Vector2 mouse_pos;
    private Vector2 mouse_Spos;
    public GameObject ration_object;
    private float dist;
    private bool b_Down;

    public AudioClip[] A_Sound;
	void Start ()
    {
        G_Button[0].SetActive(false);
        G_Button[1].SetActive(false);
        G_Button[2].SetActive(false);
        
        // Flash shows buttons 0, 1 and 2 in turn for 0.5 s each and then starts itself again, so
        // the cycle repeats every 1.5 s while this component runs.
        StartCoroutine(Flash());
	}
	void Update ()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                
                if (hit.transform.name == "1_P15")
                {
                    this.transform.audio.clip = A_Sound[0];
                }
                if (hit.transform.name == "2_P15")
                { 
                    this.transform.audio.clip = A_Sound[1];
                }
                if (hit.transform.name == "3_P15")
                {
                    this.transform.audio.clip = A_Sound[2];
                }
                // This runs on any raycast hit, so clicking some other object replays whichever
                // clip was last assigned.
                this.transform.audio.Play();
            }
        }


        mouse_pos = Input.mousePosition;

        // The press position is captured once per press. b_Down blocks a new capture until
        // release, and release zeroes the stored point.
        if (Input.GetMouseButtonDown(0) && !b_Down)
        {
            mouse_Spos = Input.mousePosition;
            b_Down = true; //마우스 누른 상태
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouse_Spos = Vector2.zero;
            b_Down = false;
        }

        // Example: press at x 400 and drag to x 300, so dist is 100 and the object turns 10
        // degrees per second. The turn is positive because the press point is to the right of the
        // mouse.
        dist = Vector2.Distance(mouse_Spos, mouse_pos);

        if (b_Down)
        {
            if (mouse_Spos.x > mouse_pos.x)
            {
                ration_object.transform.Rotate(Vector3.forward, dist / 10 * Time.deltaTime);
            }
            else
            {
                ration_object.transform.Rotate(Vector3.forward, -(dist / 10 * Time.deltaTime));
            }
        }
	}
    void OnGUI()
    {
    }
    /// <summary>
    /// Each pass hides the last button before showing the first, so exactly one button is visible
    /// after the first step.
    /// </summary>
    IEnumerator Flash()
    {
        G_Button[2].SetActive(false);
        G_Button[0].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        G_Button[0].SetActive(false);
        G_Button[1].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        G_Button[1].SetActive(false);
        G_Button[2].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Flash());
    }
    
}
