/*
 * Bobs this object up to 0.1 units above its start height forever with a yoyo tween, and spins it
 * 1 degree per physics step about the up axis.
 */
using UnityEngine;
using DG.Tweening;

public class WenHao : MonoBehaviour {

	private float ay;

	// Use this for initialization
	void Start () {
		ay = transform.position.y;		
		AnimTime ();
	}

	void AnimTime(){
		transform.DOMoveY (ay+0.1f, 1f).SetLoops(-1, LoopType.Yoyo);	
	}

	void FixedUpdate(){
		this.transform.Rotate (Vector3.up, 1);
	}
}
