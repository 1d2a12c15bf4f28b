/*
 * Holds shared run state in one scene object: failure, bounce and bomb flags, the wall-hiding
 * flag, and cylinder move speeds and their reduction. Other scripts read and write it through
 * Instance, which looks up the object named DontDestroy on first use and caches it. Start records
 * the camera's starting height and clears isFail for the new run. FixedUpdate in MouseControllView
 * and DragonAnim in Dragon both read or change the speed fields.
 */
using RENLAVO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private static DontDestroy _instance;
    public bool isBounce = true;//控制连续碰撞响应
    public bool isFirst = true;//判断第一次生成毒牛
    [HideInInspector]
    public float currentCameraY;
    private GameObject ball;
    private GameObject cam;
    public bool isFail;
    public int guanqiaCount;//用于柱子变色
    public int colorRan;
    public bool isHideDeath;
    public int HideWallIndex;
    public bool isBomb;
    public float cylinderMoveSpeed;
    public float mulCylinderMoveSpeed;
    public bool isCylinderMove;
    public float chushiCamPosAddLength;//初始化记录相机的高度
    public float cylinderMoveSpeedNewVersion;//新版移动速度是原来的一半

    /// <summary>
    /// Needs an active object named DontDestroy that carries this component, or the lookup yields
    /// nothing to read from. After that object is destroyed, Unity's null check makes the next
    /// access search again.
    /// </summary>
    public static DontDestroy Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("DontDestroy").GetComponent<DontDestroy>();
            }
            return _instance;
        }
    }

    private void Start()
    {
        if (GameObject.Find("3DCamera") != null)
        {
            cam = GameObject.Find("3DCamera");
            // Set only when 3DCamera exists; otherwise currentCameraY stays at 0.
            currentCameraY = cam.transform.position.y;
        }

        if (GameObject.Find("ball") != null)
        {
            ball = GameObject.Find("ball");
        }
        DontDestroy.Instance.isFail = false;
    }
    public void CameraMove()
    {
        cam = GameObject.Find("3DCamera");
    }
    /// <summary>
    /// Sets isBounce back to true 0.1 seconds after the coroutine starts.
    /// </summary>
    IEnumerator IsBounceTime()
    {
        yield return new WaitForSeconds(0.1f);
        this.isBounce = true;
    }
}
