/*
 * Lets the user drag a pressed object across the scene. Update picks mouseRay or touchRay by
 * platform. Either one casts a ray from the pointer and, on press, stores the hit object in
 * HitGameObject, skipping objects tagged ExceptionObject. It clears HitGameObject on release and
 * calls TowardTarget every frame while an object is held. prePos carries the pointer position into
 * TowardTarget, so the ray method must set it first.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public Camera camera;
    public GameObject HitGameObject;
    public Vector3 prePos;
    public Vector3 v;

    //此处为射线的最大距离 根据自己的情况调整
    public float rayDistance = 1000;
    //拖动速度
    public float speedDelta = 1.0f;
    //拖动的物体的最大速度
    public float maxSpeed = 5.0f;

    // Use this for initialization
    public virtual void Start()
    {
        // 获取 main camera  
        camera = Camera.main;
    }

    public virtual void Update()
    {

        // Only the listed platforms act; anywhere else nothing is dragged. Android goes through
        // mouseRay, so it relies on touches being reported as mouse input.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
                mouseRay();
                break;

            case RuntimePlatform.WindowsPlayer:
                mouseRay();
                break;

            case RuntimePlatform.WindowsWebPlayer:
                mouseRay();
                break;
            case RuntimePlatform.IPhonePlayer:
                touchRay();
                break;
            case RuntimePlatform.Android:
                mouseRay();
                break;
        }
    }

    //触摸使用      
    public virtual void touchRay()
    {
        //检测是否有触摸--可同时检测多个触模   

        if (Input.touchCount > 0)
        {
            //遍历每次触模  

            foreach (Touch t in Input.touches)
            {
                // prePos follows the touch every pass, so with several fingers down the last
                // touch in the loop sets the target point.
                prePos = t.position;

                //当前触模是否按下  

                if (t.phase == TouchPhase.Began)
                {
                    //声明摄像机到点击处射线对像  
                    RaycastHit hit;

                    //声明射线  
                    Ray ray = Camera.main.ScreenPointToRay(t.position);

                    //在Scene中画一条射线,方便查看  
                    Debug.DrawRay(ray.origin, ray.direction * rayDistance, Color.yellow);

                    //true表示碰撞到碰撞器 false表示没有碰撞到碰撞器  
                    if (Physics.Raycast(ray, out hit, rayDistance) && hit.collider.gameObject.tag != "ExceptionObject")
                        HitGameObject = hit.collider.gameObject;
                }
                //当前触模是否离开  
                if (t.phase == TouchPhase.Ended)
                    HitGameObject = null;

                if (HitGameObject)
                    //将点击的物体朝目的方向移动  
                    TowardTarget(HitGameObject);

            }
        }

    }

    //鼠标使用  
    public virtual void mouseRay()
    {
        print("1");
        //声明摄像机到点击处射线对像  
        RaycastHit hit;

        //声明射线  
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        // The ray is cast every frame, but HitGameObject changes only on the press frame, so the
        // object keeps following after the pointer leaves it.
        prePos = Input.mousePosition;

        //在Scene中画一条射线,方便查看  
        Debug.DrawRay(ray.origin, ray.direction * rayDistance, Color.yellow);

        //true表示碰撞到碰撞器 false表示没有碰撞到碰撞器  
        if (
            Physics.Raycast(ray, out hit, rayDistance)
            &&
             Input.GetKeyDown(KeyCode.Mouse0)
            &&
            hit.collider.gameObject.tag != "ExceptionObject")
        {
            //hit.collider.gameObject 为当前碰撞到的物体  
            HitGameObject = hit.collider.gameObject;
        }

        // Release is checked after press, so a press and a release in the same frame leave nothing
        // held.
        if (Input.GetKeyUp(KeyCode.Mouse0))
            HitGameObject = null;

        if (HitGameObject)
            //将点击的物体朝目的方向移动  
            TowardTarget(HitGameObject);
    }
    /// <summary>
    /// Moves the object toward the world point under prePos at its current height.
    /// ScreenToWorldPoint takes the object's z minus 10 as the distance in front of the camera.
    /// MoveTowards caps each call at maxSpeed world units, not scaled by Time.deltaTime, so with
    /// maxSpeed 5 the object moves at most 5 units per frame.
    /// </summary>
    public virtual void TowardTarget(GameObject gameobject)
    {
        //保存当前物体到摄像机的一点的y值  
        float objectTransPositionY = gameobject.transform.position.y;

        //获取当前前鼠标(触摸)位置的三维坐标点  
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(prePos.x, prePos.y, gameobject.transform.position.z - 10));

        //在移动物体时,如果不想物体y值发生移动时,则改变mousePosition的y值为保存(以上)的物体y值  
        mousePosition.y = objectTransPositionY;

        //geme物体进行位移移动  
        gameobject.transform.position = Vector3.MoveTowards(gameobject.transform.position, mousePosition, maxSpeed);
    }

}
