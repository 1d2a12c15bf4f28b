/*
 * Schedules a missile for an obstacle once the "3DCamera" has come within 3 units above it. Update
 * checks the distance each frame, and on the first pass below 3 rolls a one-in-five chance to call
 * CreateMissile. CreateMissile spawns the prefab beside the obstacle and starts MissileTime, which
 * waits two seconds and then tweens the missile onto the obstacle's position.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BoomObstacle : MonoBehaviour {
    GameObject cam;
    public bool isMissile;
    float posX;
    public bool isPos;
	// Use this for initialization
	void Start () {
        cam = GameObject.Find("3DCamera");
    }

    // Update is called once per frame
    void Update () {
        // isMissile is also the once-only latch: the distance test and the dice roll happen at
        // most one time.
        if (!isMissile)
        {
            float dis = cam.transform.position.y - transform.position.y;
            if (dis < 3)
            {
                isMissile = true;
                // The integer overload excludes the upper bound, so the roll returns 0 to 4 and a
                // missile appears 20% of the time.
                if (Random.Range(0, 5) == 0)
                {
                    CreateMissile();
                }
            }
        }
	}
    void CreateMissile ()
    {
        // The x offset always keeps at least 0.1 from the centre. The negative range [-1, -0.1] is
        // the default, and the 0-or-1 coin flip swaps in [0.1, 1] half the time.
        float positionX = Random.Range (-1f, -0.1f);
        if (Random.Range (0, 2) == 0)
        {
            positionX = Random.Range(0.1f, 1f);
        }
        GameObject missile = Instantiate<GameObject>(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/Missile"));
        missile.transform.SetParent(transform.parent);
        missile.transform.localPosition = new Vector3(positionX, 0.1f, 0);
        missile.transform.localScale = new Vector3(0.045f, 0.00375f, 0.045f);
        float roleX = GameObject.Find("role").transform.position.x;
        StartCoroutine(MissileTime (missile, roleX));
    }
    IEnumerator MissileTime (GameObject go , float ax)
    {
        yield return new WaitForSeconds(2);
        // Until this point the missile sits under the obstacle's parent. Here it is reparented to
        // the obstacle and then moved to the obstacle's world position over 0.5 seconds.
        go.transform.SetParent(transform);
        go.transform.DOMove(new Vector3(transform.position.x,transform.position.y,transform.position.z), 0.5f);
    }
}
