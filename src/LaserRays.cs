/*
 * Animates a laser by extending and retracting the second point of its child LineRenderer between
 * 0 and 1.5 on local z, with a one-second pause after each stroke. The child's BoxCollider turns
 * on once the beam grows past half length and turns off once it shrinks below half. The laser
 * sound plays at the start of a growth stroke only after the camera has come within 5 units and a
 * full retraction has set isMusicOpen, so the first growth stroke is silent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserRays : MonoBehaviour
{
    private bool isStart;
    private LineRenderer laser; 
    private Vector3[] pos;
    private float z;
    private bool isBig=true;

    private float timer;
    private bool isStop;
    private bool isCam=true;
    private bool isColliderColse;//判断碰撞器是否关闭
    private bool isMusic;
    private bool isMusicOpen;
    private GameObject cam;

    private void OnEnable()
    {
        if (isStart)
        {
        }
    }
    void Start()
    {
        cam = GameObject.Find("3DCamera");
        
        // Child 0 must carry both the LineRenderer and the BoxCollider used below.
        laser = transform.GetChild(0).GetComponent<LineRenderer>();

        isStart = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (isCam)
        {
            // Fires once; isCam is cleared afterward.
            if (cam.transform.position.y - transform.position.y < 5.0f)
            {
                //触发音效函数 
                isMusic = true;
                isCam = false;
            }
        }
        if (isStop)
        {
            timer += Time.deltaTime;
            // Pauses for one second; resetting timer makes the next stroke lerp from its start.
            if (timer > 1)
            {
                isStop = false;
                timer = 0;
            }
        }
        else
        {
            if (isBig)
            {
                if (isMusic && isMusicOpen)
                {
                    isMusicOpen = false;
                    GamePool.MusicLaser();
                }
                timer += Time.deltaTime;
                // Lerp clamps t to 0..1, so z is 1.5 × timer. The stroke ends once z > 1.45, at
                // about 0.967 seconds.
                z = Mathf.Lerp(0, 1.5f, timer);
                laser.SetPosition(1, new Vector3(0, 0, z));
                // isColliderColse latches so the collider is switched only once per stroke, and it
                // is reset when the stroke ends.
                if (!isColliderColse&&z> 0.75f)
                {
                    transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
                    isColliderColse = true;
                }
                if (z > 1.45f)
                {
                    // Snaps to exactly 1.5, since the stroke can stop short of it.
                    laser.SetPosition(1, new Vector3(0, 0, 1.5f));
                    isBig = false;
                    timer = 0;
                    isStop = true;
                    isColliderColse = false;
                }
            }
            else
            {
                timer += Time.deltaTime;
                // Shrinks as 1.5 - 1.5 × timer and ends below 0.05, also at about 0.967 seconds.
                z = Mathf.Lerp(1.5f,0,timer);
                laser.SetPosition(1, new Vector3(0, 0,z));
                if (!isColliderColse && z < 0.75f)
                {
                    transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
                    isColliderColse = true;
                }
                if (z < 0.05f)
                {
                    laser.SetPosition(1, new Vector3(0, 0, 0));
                    isBig = true;
                    timer = 0;
                    isStop = true;
                    isColliderColse = false;
                    isMusicOpen = true;
                }
            }
        }
    }

    /// <summary>
    /// Switches isBig every 5 seconds while running as a coroutine.
    /// </summary>
    IEnumerator LaserTime()
    {
        while (true)
        {
            isBig = true;
            yield return new WaitForSeconds(5f);
            isBig = false;
            yield return new WaitForSeconds(5f);
        }
    }
}
