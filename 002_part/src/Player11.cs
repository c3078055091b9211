/*
 * Runs a two-phase house scene driven by clicks on the object named house. The first click starts
 * Shake, which jitters the camera while the people run along the T_Point waypoints. After Shake
 * ends, the door closes, b_Shake is set, walking stops and i_Num resets. Later clicks show the
 * butterfly and send it Move_bf. The Move_bf here sets b_Move, which makes the people walk out via
 * T_OutPoint. OnTriggerEnter advances i_Num as this object reaches points, and Update applies the
 * camera offsets f_X and f_Y that Shake sets.
 */
using System.Collections;
using UnityEngine;

public class Player11 : MonoBehaviour {
    public Transform T_Camera;
    private int i_Num;
    private bool b_Move;
    public bool b_Shake;
    public Transform[] T_Point, T_People, T_OutPoint;
    private float f_X, f_Y;
    public Transform T_House;
    public Transform[] T_PeopleParent;
    public GameObject butterfly;
    public float f_Speed;
	// Use this for initialization
	void Start () {
        butterfly.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10000))
            {
                Debug.DrawLine(ray.origin, hit.point);
                if (hit.transform.name == "house")
                {
                    // Before the shake has finished, a click only starts it once, because b_Move
                    // stays true until Shake clears it.
                    if (!b_Shake)
                    {
                        if (!b_Move)
                        {
                            b_Move = true;
                            StartCoroutine(Shake());
                        }
                    }
                    else
                    {
                        butterfly.SetActive(true);
                        butterfly.SendMessage("Move_bf", true);
                    }
                }
            }
        }
        if (b_Move)
        {
            T_People[0].animation.Play("Run");
            for (int i = 1; i < T_People.Length; i++)
                T_People[i].animation.Play("run");
            if (!b_Shake)
            {
                // i_Num counts Point triggers, so this phase reads T_Point indices 0 to 2 and
                // stops steering after the third one is reached.
                if (i_Num < 3)
                {
                    transform.LookAt(T_Point[i_Num]);
                    transform.Translate(0, 0, f_Speed * Time.deltaTime);
                }
            }
            else
            {
                // In the exit phase only two T_OutPoint targets are used, and reaching the second
                // leads into the facing block below.
                if (i_Num < 2)
                {
                    transform.LookAt(T_OutPoint[i_Num]);
                    transform.Translate(0, 0, f_Speed * Time.deltaTime);
                }
            }
        }
        // After both exit points are passed, the camera's Snake component is disabled, and this
        // object and each people parent turn to face the camera. The loop uses the T_PeopleParent
        // count to index T_People.
        if (b_Shake && i_Num == 2)
        {
            T_Camera.gameObject.GetComponent<Snake>().enabled = false;
            for (int i = 0; i < T_PeopleParent.Length; i++)
            {
                transform.LookAt(T_Camera);
                T_PeopleParent[i].LookAt(T_Camera);
                T_People[i].animation.Stop();
            }
        }
        // The camera drifts by f_X, f_Y every frame. Shake flips their sign every 0.05 s so the
        // drift reverses, and when both are zero the camera stays put.
        T_Camera.Translate(f_X, f_Y, 0);
	}

    /// <summary>
    /// Point triggers count only before the shake and OutPoint triggers only after it. This lets
    /// one counter serve both phases, because Shake resets it to 0 in between.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Point")
            if(!b_Shake)
                i_Num ++;

        if (other.name == "OutPoint")
            if (b_Shake)
                i_Num++;
    }

    IEnumerator Shake()
    {
        // The position is saved so the per-frame drift built up during the shake can be undone at
        // the end.
        Vector3 V_CameraPos = T_Camera.position;
        int i = 0;
        // 40 rounds of two 0.05 s waits give a shake of about 4 seconds, which is followed by a
        // 2.75 s pause before the door closes.
        while (i < 40)
        {
            f_X = Random.Range(-0.5f, 0.5f);
            f_Y = Random.Range(-0.5f, 0.5f);
            yield return new WaitForSeconds(0.05f);
            f_X *= -1;
            f_Y *= -1;
            yield return new WaitForSeconds(0.05f);
            i++;
        }
        f_X = 0;
        f_Y = 0;
        T_Camera.position = V_CameraPos;
        yield return new WaitForSeconds(2.75f);
        T_House.animation.Play("CloseDoor");
        b_Shake = true;
        b_Move = false;
        i_Num = 0;
    }
    /// <summary>
    /// Message target that sets b_Move. Once b_Shake is true, this is the only code here that can
    /// turn walking back on.
    /// </summary>
    void Move_bf(bool bf)
    {
        b_Move = bf;
    }
}
