/*
 * Starts a waterfall sound once, when the role comes near. Each frame it measures a height
 * distance, and the first time that distance drops below 5 it stops checking. If MusicBtnOn is 0,
 * it then instantiates the MusicWaterFall prefab's AudioSource as a child of this object.
 */
using UnityEngine;

public class WaterFallMusic : MonoBehaviour {
	private GameObject cam;
	private AudioSource music;
	private bool isMusic = true;

	// Use this for initialization
	void Start () {
		cam = GameObject.Find("3DCamera");
	}
	
	// Update is called once per frame
	void Update () {
		if (isMusic)
		{
			float length = cam.transform.position.y-transform.position.y;
			GameObject role = GameObject.Find ("role");
			if (role != null) {
				// This is below 5 only when the role is under this y plus 3.5: role y 10 and this
				// y 3 gives 10 - 6.5 + 5 = 8.5. Without a role, the camera's height is used.
				length=role.transform.position.y-(transform.position.y+3.5f)+5;
			}
			if (length < 5)
			{
				isMusic = false;
				if (GamePref.sInstance.MusicBtnOn == 0)
				{// 音乐按钮控制
					music = Instantiate(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/MusicWaterFall").transform.GetComponent<AudioSource>());
					music.transform.SetParent(transform);
				}
			}
		}
	}
}
