/*
 * While the left button is held, this object chases a butterfly: the press picks one random
 * target, the mouse ray moves T_Point to the hit point, and b_Hit mirrors the button. On release,
 * every butterfly is sent Free and the state goes back to standby. Each frame the state also
 * chooses the boy's animation and which net is shown.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public static bool b_Hit;
	public int i_State; //0 Standby, 1 Chasing
	public Transform T_NetChase, T_NetStandby;
	public Transform T_Boy;
	public Transform[] T_Butterflys;
	Transform T_Target;
	public Transform T_Point;

	public float f_Speed;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (Input.GetMouseButton(0)) {
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000)) {
				T_Point.position = hit.point;
			}
			b_Hit = true;
			if (i_State == 0) {
				// The target is chosen only on the frame the state leaves standby, so it stays the
				// same for the whole hold.
				T_Target = T_Butterflys[Random.Range(0, T_Butterflys.Length)];
				i_State = 1;
			}
		} else {
			b_Hit = false;
			if (i_State == 1) {
				for (int i = 0; i < T_Butterflys.Length; i++) {
					T_Butterflys[i].SendMessage("Free");
				}
				i_State = 0;
			}
		}

		if (i_State == 1) {
			T_Boy.animation.Play("Chase");
			T_NetChase.gameObject.SetActive(true);
			T_NetStandby.gameObject.SetActive(false);

			// The target's height is replaced by this object's own height, so the object turns
			// only about the vertical axis.
			transform.LookAt(new Vector3(T_Target.position.x, transform.position.y, T_Target.position.z));
			transform.Translate(0, 0, f_Speed * Time.deltaTime * 2);
		} else {
			T_Boy.animation.Play("Standby");
			T_NetChase.gameObject.SetActive(false);
			T_NetStandby.gameObject.SetActive(true);
		}
	}
}
