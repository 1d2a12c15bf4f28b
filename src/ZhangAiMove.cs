/*
 * Gives some obstacles an endless rotation: first a turn of rot plus 30 degrees over one second,
 * then a yoyo loop.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class ZhangAiMove : MonoBehaviour {

	bool isRotate;
	float rot,rottimer;
	Sequence seq;
	bool isrotate=true;
	// Use this for initialization
	void Start () {
		// Int Random.Range excludes its upper bound and returns 1 to 9, so 1 comes up with a
		// chance of one in nine.
		if(Random.Range(1,10)==1){
		rot=transform.rotation.y;
		StartCoroutine(zhangaiMove障碍移动());
		isRotate=true;
		}
	}
	public IEnumerator zhangaiMove障碍移动(){
			transform.DOBlendableRotateBy(new Vector3(0,rot+30,0),1f,RotateMode.FastBeyond360);
			yield return new WaitForSeconds(1);
			transform.DOBlendableRotateBy(new Vector3(0,rot+60,0),2f,RotateMode.Fast).SetLoops(-1,LoopType.Yoyo);
	}
	// Update is called once per frame
	void Update () {
	}
}
