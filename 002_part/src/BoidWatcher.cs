/*
 * Turns this object to face the flock centre, placed in world space by adding the controller's
 * position.
 */
using UnityEngine;

/// <summary>
/// Fastbird流动性DEMO中的视线
/// </summary>

public class BoidWatcher : MonoBehaviour
{
    public BoidController boidController;

    // Update is called once per frame
    void LateUpdate()
    {
        // Without a controller the object keeps its last rotation.
        if (boidController)
            transform.LookAt(boidController.flockCenter+boidController.transform.position);
		/**
		
		火把始终指向群体的中心点，LateUpdate，调用此方法必然在BoidFlocking之后，
		保证了火把的指向是正确的。
		
		 */

    }
}
