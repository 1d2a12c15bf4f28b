/*
 * Halves the cylinder movement speed once when the role reaches this obstacle. Each physics step
 * it measures the role's height against this object. The first time that height is under the
 * threshold, it sets DontDestroy.Instance.mulCylinderMoveSpeed to half of
 * cylinderMoveSpeedNewVersion.
 */
using UnityEngine;

using DG.Tweening;

public class WoodenpileObstrcet : MonoBehaviour
{
	private GameObject cam;
	private bool isStart;
	private bool isTrigger;
	private bool isReduceCylinderSpeed;
	private float cylinderSpeed = 0.005f;

	void Enable(){
		if (isStart){
			cam = GameObject.Find("3DCamera");
		}
	}
	
	// Use this for initialization
	void Start()
	{
		cam = GameObject.Find("3DCamera");
		isStart = true;
	}

	void FixedUpdate()
	{
		if (!isTrigger)
		{
			float length = 3f;
			GameObject role = GameObject.Find("role");
			if (role != null) {
				// This is below 3 only when the role is under this y plus 1.5: role y 5 and this y
				// 4 gives 2.5. With no role, length stays 3 and never triggers.
				length=role.transform.position.y-(transform.position.y+ 1.5f)+3;
			}
			if (length < 3)
			{
				isTrigger = true;
				DontDestroy.Instance.mulCylinderMoveSpeed = DontDestroy.Instance.cylinderMoveSpeedNewVersion / 2;
			}
		}
	}
}
