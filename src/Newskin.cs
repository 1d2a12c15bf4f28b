using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Newskin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (SkinTapScale ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shakes once a second; each shake lasts 1 s, so shakes run back to back.
	/// </summary>
	IEnumerator SkinTapScale () {
		while (true) {
			yield return new WaitForSeconds (1f);
			transform.DOShakeScale (1, Vector3.one * 0.4f,10,90);
		}
	}
}
