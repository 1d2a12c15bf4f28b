/*
 * Pops a UI element in on Start. The object named TapToStart bounces to full scale and then pulses
 * in a loop kept in xuanGuanCoroutine, while any other object just grows to full scale with an
 * overshoot. TapAnimation restarts the pulse, and StopShakeAndChangeScale stops it and shrinks the
 * element to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TapToStart : MonoBehaviour {
    Coroutine xuanGuanCoroutine;

    // Use this for initialization
    void Start() {
        if (name == "TapToStart") {
            xuanGuanCoroutine = StartCoroutine(XuanGuanAnimTime(gameObject));
        } else {
            transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// Each reverse starts 0.5 s into a 0.6 s tween, so the pulse never fully reaches 1.1 by 0.9;
    /// one cycle takes 1.1 s.
    /// </summary>
    public IEnumerator XuanGuanAnimTime (GameObject img4) {
		img4.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBounce, 2);
		yield return new WaitForSeconds (0.6f);
		while (true) {
			img4.transform.DOScaleX(1.1f, 0.6f);
			img4.transform.DOScaleY(0.9f, 0.6f);
			yield return new WaitForSeconds (0.5f);
			img4.transform.DOScaleX(1f,0.6f);
			img4.transform.DOScaleY(1f, 0.6f);
			yield return new WaitForSeconds (0.6f);
		}
    }
		
	public void TapAnimation () {
		xuanGuanCoroutine = StartCoroutine (XuanGuanAnimTime (gameObject));
	}

	public void StopShakeAndChangeScale () {
		if (xuanGuanCoroutine != null) {
			StopCoroutine (xuanGuanCoroutine);
		}
        transform.DOScale(Vector3.zero, 0.3f);
    }
}
