/*
 * Tapping word_tree plays the tree animation and Run. It sends player alternately to pos1 and then
 * pos2, eased with a lerp on X and Y while Z is forced to 0. Move records which leg comes next.
 * mTimeplay blocks a new leg while one is running.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{

    private int a;

    public Animation tree;

    public GameObject player;

    public GameObject pos1;

    public GameObject pos2;

    private Vector3 newPosition;

    private float mtime;

    private bool mTimeplay;

    private bool Move;

    private bool bf_start;

    void Start()
    {

    }

    void Update()
    {

        if (mTimeplay)
        {
            mtime += Time.deltaTime;

            // The lerp factor is mtime × 0.1 toward newPosition, measured from the current
            // position, so the approach speeds up over the leg.
            player.transform.position = new Vector3(Mathf.Lerp(player.transform.position.x, newPosition.x, mtime * 0.1f), Mathf.Lerp(player.transform.position.y, newPosition.y, mtime * 0.1f), 0f);
        }

        // When the leg timer reaches 1 second the leg ends and Standby plays.
        if (mTimeplay && mtime >= 1)
        {
            bf_start = true;

            player.animation.Play("Standby");

            mTimeplay = false;
        }

        if (bf_start)
        {
            transform.Rotate(Vector3.up * 270);

            bf_start = false;
        }

        if (Input.GetMouseButtonDown(0))
        {

            RaycastHit hit;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);


            if (Physics.Raycast(ray, out hit) && hit.collider.name == "word_tree")
            {
                // Both animations restart on every tap, even when a leg is still running and the
                // tap starts no new leg.
                tree.Play("Take 001");

                player.animation.Play("Run");

                // These two checks run in order. The first sets mTimeplay, so the second is
                // skipped on the same tap. The pos2 leg starts only on a tap after the pos1 leg
                // has finished.
                if ((!Move) && (!mTimeplay))
                {
                    newPosition = pos1.transform.position;

                    transform.Rotate(Vector3.up * 90);

                    Move = true;

                    mTimeplay = true;

                    mtime = 0;

                }

                if (Move && (!mTimeplay))
                {
                    newPosition = pos2.transform.position;

                    Move = false;

                    mTimeplay = true;

                    mtime = 0;
                }

            }
        }
    }
}
