/*
 * Starts a delayed, looping DOTween rotation on this object's transform when the scene starts, and
 * offers public methods other code can call to stop it or start the coroutine again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WallMove : MonoBehaviour {

    float rot;
    Quaternion qua;
    Sequence seq;  //DOTween序列对象

    // Use this for initialization
    void Start () {

        rot = transform.rotation.y;
        seq = DOTween.Sequence();
        StartCoroutine("WallMove障碍移动");
    }

    //创建协程方法
    public IEnumerator WallMove障碍移动()
    {
        qua = transform.rotation;
        yield return new WaitForSeconds(1);

        // Blendable rotation adds this offset on top of any other rotation tweens, and Yoyo with
        // 100 loops swings forward and back, one second each way.
        seq.Append(transform.DOBlendableRotateBy(new Vector3(-90, -125, 20), 1).SetLoops(100, LoopType.Yoyo));  //顺序执行；连续动画
    }

    public void StopWallMove停止移动障碍()
    {
        seq.Kill();

        // Uses the same name string that StartCoroutine was given.
        StopCoroutine("WallMove障碍移动");
 
    }
    public void PlayWallMove开始移动障碍()
    {
        StartCoroutine("WallMove障碍移动");
    }

    void FixedUpdate ()
    {
		
	}
}
