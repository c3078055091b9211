/*
 * Bobs the object's Y between 0 and 1 with PingPong, completing one full up-and-down cycle per
 * second and leaving X and Z unchanged.
 */
using UnityEngine;

public class s : MonoBehaviour
{

    private void Start()
    {

    }

    private void Update()
    {
        transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time * 2, 1), transform.position.z);
    }
}
