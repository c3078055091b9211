/*
 * Slides the object back and forth between targetA and targetB with cosine easing.
 */
using UnityEngine;

public class updown : MonoBehaviour
{

    public GameObject targetA;
    public GameObject targetB;

    public float weight;
    public float speed;
    private void Start()
    {

    }

    private void Update()
    {
        // weight runs from 1 down to 0 and back, with speed cycles per second. At time 0 the
        // object sits on targetA, and half a cycle later it sits on targetB.
        weight = (Mathf.Cos(Time.time * speed * 2 * Mathf.PI) * 0.5f) + 0.5f;

        transform.position = (targetA.transform.position * weight) + (targetB.transform.position * (1f - weight));
    }
}
