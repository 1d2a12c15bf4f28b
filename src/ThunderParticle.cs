/*
 * Spawns a lightning strike at this object's parent every 4 s while active. It plays the lightning
 * sound with each strike once the role, or the 3DCamera when there is no role, comes near. Update
 * runs the distance check until it first passes and sets isMusic, which ThunderTime reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLAVO;
using DG.Tweening;

public class ThunderParticle : MonoBehaviour {

	GameObject thunder;
	GameObject cam;
	bool isThunder;
	bool isMusic;

    /// <summary>
    /// Runs on each activation, the first one included, so one lightning loop runs while active.
    /// </summary>
    private void OnEnable() {
        cam = GameObject.Find("3DCamera");
        StartCoroutine(ThunderTime());
    }

    // Use this for initialization
    void Start () {
        cam = GameObject.Find("3DCamera");
	}
	
	// Update is called once per frame
	void Update () {
		if (!isThunder) {
			// Same formula as the laser: the sound turns on once the role is less than 3.5 above
			// this object.
			float length = cam.transform.position.y - transform.position.y;
			GameObject role=GameObject.Find("role");
			if(role!=null){
				length=role.transform.position.y-(transform.position.y+3.5f)+5;
			}
			if(length < 5){
				isThunder=true;
				isMusic=true;
			}
		}
	}

	IEnumerator ThunderTime () {
		// The first strike comes 0.5 s after enabling.
		yield return new WaitForSeconds (0.5f);
		while (true) {
			if(isMusic){
				GamePool.MusicLightning();
			}
			GameObject go = GamePool.LeiLiZi(this);
            go.transform.SetParent(transform.parent.transform);
            go.transform.Rotate(Vector3.zero);
            go.transform.localPosition = new Vector3(-0.006f, 0.00335f, -0.21f);
            go.transform.localScale=new Vector3(1,1,1);
           
            // The child and collider go at 1.3 s and the strike at 2.5 s, before the next one at 4
            // s, so strikes from this loop never overlap.
            Destroy(go.transform.GetChild(0).gameObject, 1.3f);
            Destroy(go.gameObject.GetComponent<BoxCollider>(),1.3f);
            Destroy(go.gameObject, 2.5f);
            yield return new WaitForSeconds (4f);
		}
	}
}
