/*
 * Steers one flock member's rigidbody every 0.3 to 0.5 seconds rather than every frame. It adds a
 * steering vector scaled by deltaTime × 100 and then clamps the speed between the controller's
 * minimum and maximum. Until controller is set, the loop only waits.
 */
using UnityEngine;
using System;using System.Collections;
/// <summary>
/// Fastbird流动性DEMO中控制物体运动的类
/// </summary>

public class BoidFlocking : MonoBehaviour
{


    internal BoidController controller;
	



    IEnumerator Start()
    {
        while (true)
        {
            if (controller)
            {
                // deltaTime is the current frame's length, not the 0.3 to 0.5 s wait, so the push
                // per step depends on frame rate.
                this.rigidbody.velocity +=steer()*Time.deltaTime*100;
                float speed = this.rigidbody.velocity.magnitude;
                if (speed > controller.maxVelocity)//最大速度
                {
                    this.rigidbody.velocity = this.rigidbody.velocity.normalized * controller.maxVelocity;
                }
                else if (speed < controller.minVelocity)//小于最小速度
                {
                    // A zero velocity normalizes to zero, so the minimum clamp cannot start a
                    // stationary member.
                    this.rigidbody.velocity = this.rigidbody.velocity.normalized * controller.minVelocity;
                }
		
				
            }
            float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
            yield return new WaitForSeconds(waitTime);
        }
    }
    /// <summary>
    /// 控制物体的随机运动
    /// </summary>
    /// <returns>The steer.</returns>
    Vector3 steer()
    {
        // Builds a random direction from a cube, normalizes it and scales it to
        // controller.randomness.
        Vector3 randomize = new Vector3((UnityEngine.Random.value * 2) - 1, (UnityEngine.Random.value * 2) - 1, (UnityEngine.Random.value * 2) - 1);
        randomize.Normalize();
        randomize *= controller.randomness;
		
			
        // Pulls toward the flock centre and matches the flock velocity. Local positions are used,
        // so members and target share their parent's space.
        Vector3 flockCenterV= controller.flockCenter - transform.localPosition;
        Vector3 velocityV= controller.flockVelocity- this.rigidbody.velocity;
        Vector3 follow= controller.target.localPosition - transform.localPosition;

		// Pulling toward the target counts double. A member 1 unit from the centre and 3 from the
		// target gets steered 1 + 6 before adding the velocity difference and the noise.
		return flockCenterV + velocityV + follow * 2 + randomize;
    }
}
