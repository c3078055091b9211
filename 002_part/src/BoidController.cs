/*
 * Makes the flock and keeps its averages. Start makes flockSize copies of the member prefab as
 * children of this object, each steered by this controller; every Update sets flockCenter and
 * flockVelocity to the members' mean local position and mean velocity, which BoidFlocking and
 * BoidWatcher read.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoidController : MonoBehaviour
{
    public float minVelocity = 5;
    public float maxVelocity = 20;
    public float randomness = 1;
    public int flockSize = 20;
    public BoidFlocking prefab;
    public Transform target;

    [HideInInspector]
    public Vector3 flockCenter;
    [HideInInspector]
    public Vector3 flockVelocity;

    private List<BoidFlocking> boids = new List<BoidFlocking>();

    void Start()
    {
        for (int i = 0; i < flockSize; i++)
        {
            BoidFlocking boid = Instantiate(prefab, transform.position, transform.rotation) as BoidFlocking;
            boid.transform.parent = transform;
            boid.transform.localPosition = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            boid.controller = this;
            boids.Add(boid);
        }
    }

    void Update()
    {
        Vector3 center = Vector3.zero;
        Vector3 velocity = Vector3.zero;
        foreach (BoidFlocking boid in boids)
        {
            center += boid.transform.localPosition;
            velocity += boid.rigidbody.velocity;
        }
        if (boids.Count > 0)
        {
            flockCenter = center / boids.Count;
            flockVelocity = velocity / boids.Count;
        }
    }
}
