/*
 * Drives a creature that waits until the role, or the camera when no role exists, comes close,
 * then plays its intro and circles the vertical axis through its parent. FixedUpdate checks the
 * vertical gap on each physics step. Once the gap is below moveStartLength it starts DragonAnim,
 * which lowers the shared cylinder speed, picks the turn direction from the side of x it stands
 * on, and sets isMove so that later steps rotate the object. The object named Decal1 skips the
 * shout, uses a longer trigger distance and a different speed, and also spawns a storm sound once
 * when it is close.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dragon : MonoBehaviour
{
    private GameObject cam;
    private bool isMove;
    private bool isTime;
    private Animator anim;
    private bool isStart;
    private bool isDecalMusic;//判断是否是Decal里的毒牛
    private float timer;
    private int dragonVector = 1;//控制角色旋转方向,1为左旋转,-1为右旋转
    private float moveSpeed = 3;//控制旋转速度
    private float moveStartLength = 3;//控制触发距离
    private bool isDeaclMusicOpen = true;//控制Decal第二个巨龙吼叫的音效,只执行一次

    /// <summary>
    /// Skipped on the first enable, which comes before Start. On later re-enables it refreshes
    /// references, and for Decal1 it sets moveSpeed to 2, so both the timed sweep and the fixed
    /// turn then use 2.
    /// </summary>
    private void OnEnable()
    {
        if (isStart)
        {
            cam = GameObject.Find("3DCamera");
            anim = transform.GetChild(0).transform.GetComponent<Animator>();
            if (transform.name == "Decal1")
            {
                moveSpeed = 2;
            }
        }
    }

    private void Start()
    {
        cam = GameObject.Find("3DCamera");
        anim = transform.GetChild(0).transform.GetComponent<Animator>();
        if (transform.name == "Decal1")
        {
            isDecalMusic = true;
            moveSpeed = 4;
            moveStartLength = 5;
        }
        isStart = true;
    }
    void FixedUpdate()
    {
        if (!isTime)
        {
            // Without a role, the gap is the camera's height minus this object's height.
            float length = cam.transform.position.y - transform.position.y;
            GameObject role = GameObject.Find("role");
            if (role != null)
            {
                // The added moveStartLength cancels in the test below, so with a role it fires
                // once the role's y drops below this y + 1.5. Example: role at 10 and this object
                // at 8.6 gives 10 - 10.1 + 3 = 2.9 < 3, so it triggers.
                length = role.transform.position.y - (transform.position.y + 1.5f) + moveStartLength;
            }
            if (length < moveStartLength)
            {
                // isTime latches, so DragonAnim starts only once.
                isTime = true;
                StartCoroutine(DragonAnim());
            }
        }

        if (isMove)
        {//是Decal里的巨龙
            if (transform.name == "Decal1")
            {
                // timer counts seconds. Decal1 sweeps with a growing step angle for moveSpeed
                // seconds (4, or 2 after re-enable), then turns a fixed moveSpeed degrees per
                // physics step.
                timer += Time.deltaTime;
                if (timer > moveSpeed)
                {//控制走3秒后换方向
                    DragonMove();
                }
                else
                {
                    transform.RotateAround((transform.parent.position + new Vector3(0, transform.position.y, 0)), new Vector3(0, dragonVector, 0), timer);
                }
            }
            else
            {
                DragonMove();
            }
        }
        // With a role this reduces to role y < this y + 3.5. isDeaclMusicOpen makes the sound
        // spawn once.
        if (transform.name == "Decal1" && isDeaclMusicOpen)
        {
            float length = cam.transform.position.y - transform.position.y;
            GameObject role = GameObject.Find("role");
            if (role != null)
            {
                length = role.transform.position.y - (transform.position.y + 3.5f) + 5;
            }
           
            if (length < 5)
            {
                isDeaclMusicOpen = false;
                if (GamePref.sInstance.MusicBtnOn == 0)
                {
                    // Instantiating the AudioSource clones its whole prefab object. Parenting the
                    // clone here makes it follow this object and be destroyed with it.
                    AudioSource music = GameObject.Instantiate(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/MusicStorm").transform.GetComponent<AudioSource>());
                    music.transform.SetParent(transform);
                }
            }
        }
    }
    /// <summary>
    /// The rotation axis is vertical, so only the pivot's x and z matter. dragonVector of 1 or -1
    /// flips the direction, and moveSpeed is the number of degrees turned per physics step.
    /// </summary>
    void DragonMove()
    {
        transform.RotateAround((transform.parent.position + new Vector3(0, transform.position.y, 0)), new Vector3(0, dragonVector, 0), moveSpeed);
    }

    IEnumerator DragonAnim()
    {
        // MouseControllView subtracts this from cylinderMoveSpeed, so it changes how far the
        // cylinder copy and the view rise per step.
        DontDestroy.Instance.mulCylinderMoveSpeed = DontDestroy.Instance.cylinderMoveSpeedNewVersion / 2;
        if (transform.name == "Decal1")
        {
            isMove = true;
            //判断左右
            if (transform.position.x < 0)
            {
                // Decal1 starts moving at once. On the negative-x side it turns with -1; otherwise
                // it keeps the default of 1.
                dragonVector = -1;

            }
        }
        else
        {
            GamePool.Music僵尸();
            bool isRotate = false;
            anim.SetBool("IsShout", true);
            if (transform.position.x < 0)
            {
            }
            else
            {
                isRotate = true;
                // A tween duration of 0 snaps the child to the angle instead of animating it.
                transform.GetChild(0).transform.DORotate(new Vector3(0, 230, 0), 0, RotateMode.FastBeyond360);
            }
            // Holds the shout for 2 seconds before the walk begins.
            yield return new WaitForSeconds(2);
            //生成模型后的旋转
            transform.GetChild(0).transform.DORotate(new Vector3(0, 0, 0), 0, RotateMode.FastBeyond360);
            //判断左右
            if (transform.position.x < 0)
            {

                // The child's yaw is set per side, together with the direction sign chosen in the
                // same branch.
                transform.GetChild(0).transform.DOLocalRotate(new Vector3(0, -50, 0), 0, RotateMode.FastBeyond360);
                dragonVector = -1;

            }
            else
            {
                transform.GetChild(0).transform.DOLocalRotate(new Vector3(0, -196, 0), 0, RotateMode.FastBeyond360);
            }
            // From here on, FixedUpdate calls DragonMove every physics step.
            isMove = true;
            anim.SetBool("IsWalk", true);
        }
    }
}
