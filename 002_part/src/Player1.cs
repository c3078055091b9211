/*
 * Starts a chase when word_tree_p1 is tapped. It plays the tree animation, sends Move_bf(true) to
 * T_Player and turns T_Boy to 180°. While bf holds, Chase plays with the catching net shown.
 * Move_angle ends the chase when it receives index 5, resetting both rotations, playing Standby
 * and clearing bf.
 */
using UnityEngine;

public class Player1 : MonoBehaviour
{
    public Transform T_Tree;

    public Transform T_Player;

    public Transform T_Boy;

    public int i_State;

    public float f_Timer;

    public bool bf = false;

    public GameObject net_standby;

    public GameObject net_cath;


    private void Start()
    {

    }


    private void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;

            if (!bf)
            {
                // A tap is ignored while a chase is running, and also unless f_Timer is at most 0.
                // f_Timer is only read in this code.
                if (Physics.Raycast(ray, out hit, 1000) && hit.collider.name == "word_tree_p1" && f_Timer <= 0)
                {
                    T_Tree.animation.Play("Take 001");

                    bf = true;

                    T_Player.SendMessage("Move_bf", true);

                    T_Boy.eulerAngles = new Vector3(0, 180, 0);
                }
            }
        }


        // The animation and net state are reapplied every frame from bf.
        if (bf)
        {
            T_Boy.animation.Play("Chase");

            net_standby.SetActive(false);

            net_cath.SetActive(true);
        }
        else
        {
            T_Boy.animation.Play("idel2");

            net_standby.SetActive(true);

            net_cath.SetActive(false);
        }
    }

    public virtual void Move_angle(int i)
    {
        // Only index 5 ends the chase. Other values leave the chase running.
        if (i == 5)
        {
            T_Player.eulerAngles = Vector3.zero;

            T_Boy.eulerAngles = Vector3.zero;

            T_Boy.animation.Play("Standby");

            bf = false;
        }
    }
}
