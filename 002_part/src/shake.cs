/*
 * Detects shakes and runs a scripted chase. Acceleration is low-pass filtered, and a shake plays
 * "move" on player. The first click sets a, b, c and d running and sends Movechar along tragePos,
 * turning by rAnge at each point before moving on. Each frame butter is eased toward newPosition4
 * at a fixed z of -6.
 */
using UnityEngine;

public class shake : MonoBehaviour {

	private float mtime;
	private float rtime;
	public GameObject butter;
	public GUIText scoreTextX;


	public float accelerometerUpdateInterval = 1.0f / 60.0f;
	public float lowPassKernelWidthInSeconds = 1.0f;
	public float shakeDetectionThreshold = 2.0f;
	 
	private float lowPassFilterFactor ; 
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	


	
	public Transform player;

	private Vector2 m_screenPos = new Vector2 () ;
	 
	void  Start (){
		Move=turning=false;
		Input.multiTouchEnabled = true;
		// With the defaults the factor is 1/60, so the filtered value moves 1/60 of the way toward
		// each new reading.
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		// Squared once here so Update can compare against sqrMagnitude; the default 2 becomes 4.
		shakeDetectionThreshold *= shakeDetectionThreshold;
		lowPassValue = Input.acceleration;
	}
	public float patrolSpeed = 10.0f;

	void  Update (){

		acceleration = Input.acceleration;
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
		// Subtracting the slow average keeps only sudden changes, so a steady tilt or gravity does
		// not count as a shake.
		deltaAcceleration = acceleration - lowPassValue;
		
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
			player.animation.Play("move");
		}
		// mouseNM becomes 1 on the first click, so the chase starts only once.
		if( Input.GetMouseButtonDown(0) && mouseNM == 0){
			Move=true;
			a.animation.Play("Chase");
			b.animation.Play("run");
			c.animation.Play("run");
			d.animation.Play("run");
			mouseNM=1;
		}
		
		if(Move){
			mtime+= Time.deltaTime;

			Movechar.transform.position = Vector3.MoveTowards(Movechar.transform.position, tragePos[tageNUM],Time.deltaTime * patrolSpeed );
			if(Mathf.Abs( Vector3.Distance(Movechar.transform.position, tragePos[tageNUM]))<0.1f){
				turning = true;
				Move = false;
			}
		}
		if(turning){
			rtime += Time.deltaTime * 100f;
			// rtime is never reset, so each turn continues from the last heading. With rAnge 90
			// then 180, the first turn ends past -90 degrees and the second past -180.
			Movechar.transform.eulerAngles = new Vector3(0,-rtime*1f,0);
			// rAnge needs at least as many entries as tragePos; moving stops at the last point.
			if(rtime>Mathf.Abs(rAnge[tageNUM])){
				if(tragePos.Length-1 > tageNUM){					
					print(tageNUM);
					tageNUM ++;
					mtime = 0f;
					turning =false;
					Move = true;
				}else{
					Move = false;
					turning = false;



				}
			}
		}
		if(BMove){
			mtime += Time.deltaTime;
		}
		// The lerp step mtime*0.001 grows with time spent moving and returns to 0 at each new
		// point.
		butter.transform.position  = new Vector3(Mathf.Lerp(butter.transform.position.x,newPosition4.x,mtime*0.001f),Mathf.Lerp(butter.transform.position.y,newPosition4.y,mtime*0.001f),-6f);
		
	}
	private bool Move ,turning,BMove;
	public Vector3 newPosition4;
	public int tageNUM;
	public int butterflyTageNUM;
	public int[] rAnge;
	public Vector3[] tragePos;
	public Vector3[] butterflyTragePos;
	public GameObject Movechar;
	public GameObject a;
	public GameObject b;
	public GameObject c;
	public GameObject d;
	
	public int mouseNM;

}
