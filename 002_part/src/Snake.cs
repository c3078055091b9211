/*
 * Makes a chain of segments trail a moving head. The breadcrumbs list holds points laid along the
 * head's path, each segmentSpacing apart. Each frame, every segment is placed between two
 * neighbouring breadcrumbs according to how far the head has moved past the newest one, and its
 * rotation is blended by the same fraction.
 */
using System.Collections.Generic;
using UnityEngine;

public class Snake : MonoBehaviour {

    public Transform head;
    public List<Transform> segments;
    private List<Vector3> breadcrumbs;

    public float segmentSpacing;
	// Use this for initialization
	void Start () {
        breadcrumbs = new List<Vector3>();
        // The list is seeded from the current head and segment positions, with index 0 nearest the
        // head.
        breadcrumbs.Add(head.position);
        if (segments.Count != 0)
        {
            for (int i = 0; i < segments.Count; i++)
            {
                breadcrumbs.Add(segments[i].position);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // These rotations are replaced by the blended ones below whenever distance is nonzero.
        segments[0].LookAt(head);
        segments[1].LookAt(segments[0]);
        segments[2].LookAt(segments[1]);
        float distance = (head.position - breadcrumbs[0]).magnitude;

        if (distance >= segmentSpacing)
        {
            // Breadcrumbs behave as a fixed length queue: one is added a spacing toward the head
            // for each dropped at the tail, so the count stays segments.Count + 1.
            breadcrumbs.RemoveAt(breadcrumbs.Count - 1);
            breadcrumbs.Insert(0, breadcrumbs[0] + (head.position - breadcrumbs[0]).normalized * segmentSpacing);
            // Example: with a spacing of 1 and the head 1.3 from the newest crumb, a crumb is laid
            // 1 unit toward the head and distance becomes 0.3. Only one crumb is added per frame,
            // even if the head moved further.
            distance %= segmentSpacing;
        }

        if (distance != 0 && segments.Count > 0)
        {
            // Move the first segment
            Vector3 newPos = Vector3.Lerp(breadcrumbs[1], breadcrumbs[0], distance / segmentSpacing);
            segments[0].position = newPos;
            segments[0].rotation = Quaternion.Slerp(Quaternion.LookRotation(breadcrumbs[0] - breadcrumbs[1]), 
                Quaternion.LookRotation((head.position - breadcrumbs[0])), distance / segmentSpacing);
            for (int i = 1; i < segments.Count; i++)
            {
                if (segments[i] != null)
                {
                    newPos = Vector3.Lerp(breadcrumbs[i + 1], breadcrumbs[i], distance / segmentSpacing);
                    segments[i].position = newPos;
                    segments[i].rotation = Quaternion.Slerp(Quaternion.LookRotation(breadcrumbs[i] - breadcrumbs[i + 1]),
                        Quaternion.LookRotation(breadcrumbs[i - 1] - breadcrumbs[i]), distance / segmentSpacing);
                }
            }
        }
	}
}
