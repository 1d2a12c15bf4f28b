/*
 * Controls a dragon attached near the role. Start finds the role and camera, slides the dragon to
 * a fixed local offset over one second, and marks the role's BallRebound as protected, so an
 * object named role with a BallRebound must exist. The public methods move the dragon down 2
 * units, send it toward the last or first child of /Cylinder, or enlarge and fly it away before
 * destroying it after one second. isCamMove is false while those moves run, and the down and death
 * moves set it back to true after one second. length is set to 0.7 or 0.5.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class XiaoHuoLong : MonoBehaviour {

	private GameObject role;
	private GameObject cam;
	private bool isMove;
	public bool isCamMove=true;
	private float length = 0.7f;//龙与小球的高度

	// Use this for initialization
	void Start () {
		role = GameObject.Find ("role");
		cam = GameObject.Find("3DCamera");
		transform.DOLocalMove(new Vector3(-0.33f,0.4f,0.01f),1f);
		StartCoroutine (MoveTime ());
		role.transform.GetComponent<BallRebound> ().isXiaoHuoLongProtective = true;
	}

	void Update () {
	}

	IEnumerator MoveTime(){
		yield return new WaitForSeconds (1f);
		isMove = true;
	}
	

	// 龙本身的移动
	public IEnumerator DragonMoveTime()
	{
        length = 0.7f;
        isCamMove = false;
		float posY=transform.position.y - 2;//距离角色2的高度
		transform.DOMoveY(posY,1f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1);
		isCamMove=true;
	}

	//当龙离开场景消失时
	public void dragonMove()
	{
		length = 0.5f;
		// The target is the last child of /Cylinder offset by (0.45, 1.2, -1), reached over one
		// second; /Cylinder must exist and have children.
		transform.DOMove(GameObject.Find("/Cylinder").transform.GetChild(GameObject.Find("/Cylinder").transform.childCount-1).transform.position+new Vector3(0.45f,1.2f,-1),1f);//移动到场景末尾处
	}

	public IEnumerator DragonDeathTime()
	{
		isCamMove = false;
		yield return new WaitForSeconds(1);
		isCamMove = true;
    }


	public void DragonLeave(){
		isCamMove=false;
		Vector3 scale=transform.localScale;
		transform.DOScale (scale * 2, 0.2f);
		// Destroying after 1 s matches the 1 s flight toward child 0 of /Cylinder.
		transform.DOMove (GameObject.Find("/Cylinder").transform.GetChild(0).transform.position+new Vector3(1f,3f,-1), 1f);
		Destroy (gameObject, 1);
	}

	//最低倍数
	public void DragonLeaveDeath(){
		StartCoroutine (DragonLeaveTime ());
	}

	/// <summary>
	/// The dragon doubles in scale, hops 0.15 up and back over 0.5 s, then flies toward child 0 of
	/// /Cylinder and is destroyed after one second.
	/// </summary>
	public IEnumerator DragonLeaveTime(){
		float posY = transform.localPosition.y;
		Vector3 scale = transform.localScale;

		transform.DOScale (scale * 2, 0.2f);
		transform.DOLocalMoveY(posY + 0.15f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		transform.DOLocalMoveY(posY, 0.25f);
		
		yield return new WaitForSeconds(0.25f);
		isCamMove=false;
		transform.DOMove(GameObject.Find("/Cylinder").transform.GetChild(0).transform.position+new Vector3(1f,3f,-1), 1f);
		Destroy(gameObject, 1);
	}
}
