/*
 * Click-to-walk. A click on a collider tagged Terrain sets the destination to the hit's X and Z at
 * the player's current height and sends show(false) to hiddenObj. Each frame the player then moves
 * toward the destination at moveSpeed units per second.
 */
using UnityEngine;

public class mouse_move : MonoBehaviour
{
    //目标物体
    public Transform player;
    //目标终点位置
    private Vector3 endposition;

    public GameObject hiddenObj;
	
	public int moveSpeed = 5;
    void Start()
    {
        //第一次把物体的初始坐标设为结束坐标
        endposition = player.transform.position;
    }
    void Update()
    {
		
		
        //使用鼠标左键点击鼠标
        if (Input.GetMouseButtonDown(0))
        {
            PlayerMove();
        }

        //当结束坐标和目标物体的坐标不一样，移动物体
        if (endposition != player.transform.position)
        {
			// MoveTowards never overshoots, so the player ends exactly on endposition and the
			// inequality check stops further moves.
			player.position = Vector3.MoveTowards(player.position, endposition, Time.deltaTime  * moveSpeed );
        }
    }



    private void PlayerMove()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "Terrain")
            {



                hiddenObj.SendMessage("show", false);

                //点击的位置设置为物体的终点
                // Keeping the player's own Y means the clicked ground height is ignored, and the
                // walk stays level.
                endposition = new Vector3(hit.point.x, player.position.y, hit.point.z);

            }
        }
    }


}
