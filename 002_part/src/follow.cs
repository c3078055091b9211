/*
 * Sends the player toward one of three named colliders when it is tapped. Each target sets its own
 * fixed heading, and Chase plays while the net objects are swapped. Movement lerps from the
 * current position with a factor that grows with the elapsed time mtime. After 1.5 seconds the
 * player returns to Standby, faces 0° and stops, whether or not it reached the target.
 */
using UnityEngine;

public class follow : MonoBehaviour
{

    public GameObject player;
    public GameObject net1;
    public GameObject net2;


    private float PosX;

    private float PosY;

    private Vector3 newPosition;

    private bool Move;

    private float mtime = 0;



    private void Start()
    {
        PosX = player.transform.position.x;

        PosY = player.transform.position.y;

    }

    private void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {

            RaycastHit hit;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {

                // Each target sets a different yaw (180, 90 or 270) before the small step along
                // local Z.
                if (hit.collider.name == "DarkCircle01_Loop_p9")
                {
                    player.transform.eulerAngles = new Vector3(0, 180, 0);

                    player.transform.Translate(0, 0, -6f * Time.deltaTime);

                    newPosition = hit.transform.position;

                    Move = true;

                    // Resetting mtime restarts both the easing and the 1.5 s cutoff, even if a
                    // move is already under way.
                    mtime = 0;

                }


                if (hit.collider.name == "RedFlareFX_Loop_p9")
                {
                    player.transform.eulerAngles = new Vector3(0, 90, 0);

                    player.transform.Translate(0, 0, -6f * Time.deltaTime);

                    newPosition = hit.transform.position;

                    Move = true;

                    mtime = 0;
                }

                if (hit.collider.name == "RocketFire01_p9")
                {
                    player.transform.eulerAngles = new Vector3(0, 270, 0);

                    player.transform.Translate(0, 0, -6f * Time.deltaTime);

                    newPosition = hit.transform.position;

                    Move = true;

                    mtime = 0;
                }
            }
        }

        if (Move == true)
        {
            mtime += Time.deltaTime;

            // The lerp factor is mtime × 0.05, applied to the remaining distance every frame. At 1
            // s it covers 5% of the gap per frame, and by the 1.5 s cutoff it covers only 7.5%.
            player.transform.position = new Vector3(Mathf.Lerp(player.transform.position.x, newPosition.x, mtime * 0.05f), Mathf.Lerp(player.transform.position.y, newPosition.y, mtime * 0.05f), Mathf.Lerp(player.transform.position.z, newPosition.z, mtime * 0.05f));

        }
        else
        {
            net1.SetActive(true);

            net2.SetActive(false);
        }


        // During the first second Chase plays and net2 is shown. From 1 to 1.5 s nothing here
        // changes the animation or the nets.
        if ((mtime > 0) && (mtime < 1))
        {
            player.animation.Play("Chase");


            net2.SetActive(true);

            net1.SetActive(false);
        }


        // mtime is not reset here. It stays above 1.5 until the next tap, so this block runs every
        // frame until then.
        if (mtime > 1.5f)
        {
            player.animation.Play("Standby");

            net1.SetActive(true);

            net2.SetActive(false);

            player.transform.eulerAngles = Vector3.zero;

            Move = false;
        }
    }
}
