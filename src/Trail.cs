using UnityEngine;
using System.Collections;

public class Trail : MonoBehaviour {

	private TrailRenderer tra;

	// Use this for initialization
	void Start () {
		StartCoroutine (TrailTime ());
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Trail time stays 0 for the first 0.2s so no streak is drawn from the spawn point, then
	/// becomes 0.3s.
	/// </summary>
	IEnumerator TrailTime(){
		tra = transform.GetComponent <TrailRenderer>();
		tra.material=RENLAVO.DDResourcesDD.Load<Material> (string.Format ("Materials/Color{0}", GamePref.sInstance.ColorIndex));
		tra.time = 0;
		yield return new WaitForSeconds (0.2f);
		tra.time = 0.3f;
	}
}
