/*
 * Runs the boy-and-butterfly scene. A tap sends Boy to the other of po1 and po2 with status 2, but
 * only after both the boy and the butterfly have arrived. Within 15 units of his goal a one-second
 * particle burst shows at that tree. Within 10 units that tree hides, status becomes 1 and the
 * butterfly flies to the opposite bf_po point, where another burst plays as it comes within 15
 * units and the tree there reappears within 10. status goes to Animation_Controller every frame
 * and also picks the visible net, while bf marks that the butterfly leg has begun.
 */
using UnityEngine;
using System.Collections;

public class mouse_move3 : MonoBehaviour
{

    Transform endTransform;
    Transform ButterflyEndTransform;
    System.Collections.ArrayList allButterfly = new System.Collections.ArrayList();
    public GameObject ButterflyGameObject;
    public GameObject po1;

    public GameObject po2;

    public GameObject bf_po1;

    public GameObject bf_po2;

    public int status;

    public GameObject Boy;
    public GameObject BoyAnimation;
    public GameObject net1;
    public GameObject net2;

    public Animation_Controller AC;

    private float dis;
    private float dis_bf;

    public GameObject p1_tree;

    public GameObject p2_tree;

    public GameObject Particle1;

    public GameObject Particle2;

    public GameObject butterfly;

    public bool bf;
	
	public float moveSpeed =1;

    void Start()
    {
        // Collects every descendant named butterfly_low so each one can face the flight target.
        Transform[] All = ButterflyGameObject.GetComponentsInChildren<Transform>();

        int j = 0;

        foreach (Transform t in All)
        {
            print(t);

            if (t.name == "butterfly_low")
            {
                allButterfly.Add(t);

                j++;
            }
        }

        print(j);


        // Start state: status 2, the first tree shown, the second tree and the butterfly hidden,
        // Boy headed for po1 and the butterfly aimed at bf_po1.
        status = 2;

        p1_tree.SetActive(true);

        p2_tree.SetActive(false);

        butterfly.SetActive(false);

        Particle1.SetActive(false);

        Particle2.SetActive(false);

        endTransform = po1.transform;

        ButterflyEndTransform = bf_po1.transform;

        AC = BoyAnimation.GetComponent("Animation_Controller") as Animation_Controller;


        net1.SetActive(false);

    }

    void Update()
    {
        //使用鼠标左键点击鼠标
        if (Input.GetMouseButtonDown(0))
        {
            PlayerMove();
        }

        AC.Status(status);

        Boy.transform.LookAt(endTransform);
        // Boy walks at moveSpeed units per second.
        Boy.transform.position = Vector3.MoveTowards(Boy.transform.position, endTransform.position, moveSpeed * Time.deltaTime);

        // dis drives both thresholds below and gates taps in PlayerMove.
        dis = Vector3.Distance(endTransform.position, Boy.transform.position);


        if (status == 1)
        {
            net1.SetActive(true);

            net2.SetActive(false);
        }
        else
        {
            net1.SetActive(false);

            net2.SetActive(true);
        }


        // While Boy is between 10 and 15 units away and bf is false, a new TreeShow starts on
        // every frame.
        if (dis < 15)
        {
            if ((endTransform == po1.transform) && (!bf))
            {
                Particle1.SetActive(true);

                StartCoroutine("TreeShow", Particle1);
            }
            else if (!bf)
            {
                Particle2.SetActive(true);

                StartCoroutine("TreeShow", Particle2);
            }
        }

        // On arrival the tree at Boy's goal hides and the butterfly is aimed at the opposite point
        // (po1 leads to bf_po2). bf makes this switch happen once per leg.
        if (dis < 10)
        {
            if ((endTransform == po1.transform) && (!bf))
            {
                p1_tree.SetActive(false);

                ButterflyEndTransform = bf_po2.transform;

                status = 1;

                bf = true;

                print("1");
            }
            else if (!bf)
            {
                p2_tree.SetActive(false);

                ButterflyEndTransform = bf_po1.transform;

                status = 1;

                bf = true;

                print("2");
            }

            butterfly.transform.LookAt(ButterflyEndTransform);

            // The butterfly moves at Boy's speed, and only while Boy stays within 10 units of his
            // goal.
            butterfly.transform.position = Vector3.MoveTowards(butterfly.transform.position, ButterflyEndTransform.position, moveSpeed * Time.deltaTime);




            foreach (Transform t in allButterfly)
            {
                t.LookAt(ButterflyEndTransform);
            }

            dis_bf = Vector3.Distance(ButterflyEndTransform.position, butterfly.transform.position);

            if (dis_bf < 15 && dis_bf >= 10 && bf)
            {
                if (ButterflyEndTransform == bf_po1.transform)
                {
                    Particle1.SetActive(true);

                    StartCoroutine("TreeShow", Particle1);
                }
                else
                {
                    Particle2.SetActive(true);

                    StartCoroutine("TreeShow", Particle2);
                }
            }
            // When the butterfly arrives, the destination tree reappears and the butterfly hides.
            // Until then it is shown again every frame.
            if (dis_bf < 10 && bf)
            {
                if (ButterflyEndTransform == bf_po1.transform)
                {
                    p1_tree.SetActive(true);
                }
                else
                {
                    p2_tree.SetActive(true);
                }

                butterfly.SetActive(false);
            }
            else
            {
                butterfly.SetActive(true);
            }


        }

    }

    private void PlayerMove()
    {
        // Taps are ignored until both the boy and the butterfly are within 10 units of their
        // targets.
        if ((dis < 10) && (dis_bf < 10))
        {
            // Switches Boy's goal to the other point, restores status 2 and rearms bf for the next
            // butterfly leg.
            endTransform = (endTransform == po1.transform) ? po2.transform : po1.transform;

            status = 2;

            bf = false;
        }
    }

    /// <summary>
    /// Hides the given particle object one second after the coroutine starts.
    /// </summary>
    IEnumerator TreeShow(GameObject Particle)
    {

        yield return new WaitForSeconds(1);

        Particle.SetActive(false);
    }
}
