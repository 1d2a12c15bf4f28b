/*
 * Animates obstacle objects according to their GameObject name: StartFunction picks one behaviour
 * per name, which is either a coroutine loop, an endless DOTween loop, or a flag that FixedUpdate
 * reads to spin the object every physics step. Start looks up the 3DCamera and runs StartFunction
 * once, and OnEnable reruns it on later activations after killing this transform's tweens. Objects
 * tagged HideOrShow also get the wall blink loop, on top of whatever their name selects. Public
 * methods let other code start the DKGO break-apart, the laser spin, the bone yaw or the prop bob
 * on request. For spinning lasers, FixedUpdate waits until the role or camera comes near and then
 * attaches a laser sound object, once per component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using RENLAVO;

public class NewObstacle : MonoBehaviour {

	/// <summary>
	/// 激光
	/// </summary>
	bool isLrgo,isTxing,isObstacleSheXian;
    /// <summary>
    /// When true, LRGOAnimTime queues the bone sound with a 0.3 s delay on each half turn.
    /// </summary>
    public bool isgutoumusic;
	bool isStart;
	bool isSheXianMusic;
	/// <summary>
	/// Stays true until the laser first comes within range; after that the distance check and sound
	/// spawn are skipped for the rest of the component's life.
	/// </summary>
	bool isCam=true;
	/// <summary>
	/// Must exist when Start runs, because FixedUpdate reads its position before checking for the
	/// role.
	/// </summary>
	GameObject cam;

    /// <summary>
    /// Start runs only once, so re-enabling the object (e.g. from a pool) restarts the name-based
    /// animations here, after killing the tweens of the last activation; isStart keeps this from
    /// doubling the first Start call.
    /// </summary>
    private void OnEnable() {
        if (isStart) {
            // DOKill only targets tweens on this transform; tweens on children, such as the wall
            // scaling in HideOrShowWall, are left alone.
            transform.DOKill();
            StartFunction();
        }
    }

    // Use this for initialization
    void Start () {
		cam=GameObject.Find("3DCamera");
        StartFunction();
        isStart = true;
	}

    /// <summary>
    /// Tweens started here with infinite loops are not killed on disable; OnEnable kills them
    /// before starting new ones.
    /// </summary>
    private void StartFunction() {
        // DKGO has no startup behaviour; its break-apart runs only when DkgoAnimaiton is called.
        if (transform.name == "DKGO") {
        } else if (transform.name == "LRGo") {
            // LRGo swings between two angles; it does not set isLrgo, so it gets no continuous
            // spin or proximity sound unless LrgoAnimation is called.
            StartCoroutine (LRGOAnimTime());
        } else if (transform.name == "Needle") {
            StartCoroutine (NeedleAnimTime ());
        } else if (transform.name == "Txing") {
            isTxing = true;
		} else if (transform.name == "shexian") {
			isSheXianMusic = true;
			// Setting isLrgo makes FixedUpdate spin this object 3 degrees per step and run the
			// proximity sound check.
			isLrgo = true;
		} else if (transform.name == "penhuo") {
			StartCoroutine (PenHuoTime ());
		} else if (transform.name == "Obstacleshexian") {
			isObstacleSheXian = true;
		} else if (transform.name == "Unlockedpenhuo") {
			StartCoroutine(ObstaclePenHuoTime());
		} else if (transform.name == "UnlockedNeedle") {
            StartCoroutine(ObstracleNeedleAnimTime());
        } else if (transform.name == "LulockedLg") {
            // Rotates by (90,100,0) over 1 s and back again, forever.
            transform.DOBlendableRotateBy(new Vector3(90,100,0),1,RotateMode.Fast).SetLoops(-1,LoopType.Yoyo);
        } else if(transform.name=="Obstaclemubiao") {
            StartCoroutine(ObstacleDkgoAnimTime());
		} else if (transform.name=="ObstacleWall") {
			StartCoroutine(ObstacleHideOrShowWall());
		} else if (transform.name == "dun" || transform.name == "zone") {
			// posY is read at each call, so after OnEnable's DOKill the new bob starts from
			// wherever the old one stopped.
			float posY = transform.localPosition.y;
			transform.DOLocalMoveY(posY + 0.003f, 1.5f).SetLoops(-1, LoopType.Yoyo);
        }

        // Checked apart from the name chain, so a named obstacle can also blink.
        if (transform.tag == "HideOrShow") {
            StartCoroutine(HideOrShowWall());
        }
    }

	public void DkgoAnimaiton(){
		StartCoroutine (DkgoAnimTime ());
	}

    /// <summary>
    /// Each child's first grandchild hops up 0.02 and back, one child every 0.05 s, in a ripple.
    /// The collider is then removed and every piece falls, drifts and flips, staggered by 0.1 s.
    /// With 4 children the ripple ends at 0.2 s, falls start at 0.2, 0.3, 0.4 and 0.5 s, and the
    /// root is destroyed at 2.6 s, taking any remaining children with it before their 3 s timers.
    /// Destroy is deferred, so childCount and the indices stay valid inside the loops.
    /// </summary>
    public IEnumerator DkgoAnimTime() {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveY(0.02f, 0.05f);
            yield return new WaitForSeconds(0.05f);
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveY(0, 0.05f);
        }

        Destroy(transform.GetComponent<BoxCollider>());

        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveY(-2, 5f).SetEase(Ease.InQuad);
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveZ(5, 5f);
            transform.GetChild(i).GetChild(0).transform.DOLocalRotate(new Vector3(180, 0, 0), 1);
			Destroy(transform.GetChild(i).gameObject,3f);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    /// <summary>
    /// Same ripple and fall as DkgoAnimTime, after a 0.5 s delay; the root itself is not destroyed,
    /// only its children after 3 s each.
    /// </summary>
    public IEnumerator ObstacleDkgoAnimTime() {

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveY(0.02f, 0.05f);
            yield return new WaitForSeconds(0.05f);
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveY(0, 0.05f);
        }

        Destroy(transform.GetComponent<BoxCollider>());

        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveY(-2, 5f).SetEase(Ease.InQuad);
            transform.GetChild(i).GetChild(0).transform.DOLocalMoveZ(5, 5f);
            transform.GetChild(i).GetChild(0).transform.DOLocalRotate(new Vector3(180, 0, 0), 1);
            Destroy(transform.GetChild(i).gameObject, 3f);
            yield return new WaitForSeconds(0.1f);
        }
    }

	/// <summary>
	/// The first child is shown for 2.7 s and hidden for 0.75 s, a 3.45 s cycle.
	/// </summary>
	public IEnumerator PenHuoTime(){
		while (true) {
			transform.GetChild (0).gameObject.SetActive (true);
			yield return new WaitForSeconds (2.7f);
			transform.GetChild (0).gameObject.SetActive (false);
			yield return new WaitForSeconds (0.75f);
		}
	}

	/// <summary>
	/// Shows the first child for 1 s and hides it for 1 s.
	/// </summary>
	public IEnumerator ObstaclePenHuoTime(){
		while (true) {
			transform.GetChild (0).gameObject.SetActive (true);
			yield return new WaitForSeconds (1f);
			transform.GetChild (0).gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		}
	}

	public void NeedleAnimation(){
	}

	/// <summary>
	/// Turns on the 3-degree spin and the proximity sound check in FixedUpdate.
	/// </summary>
	public void LrgoAnimation(){
		isLrgo = true;
	}

    /// <summary>
    /// The needle retracts over 0.5 s, its parent's first child is hidden, it extends back to local
    /// Y 0 and scale 0.01, and then that child is shown again, giving a 2 s cycle.
    /// </summary>
    public IEnumerator NeedleAnimTime() {
        while (true) {
            transform.DOLocalMoveY(-0.0028f, 0.5f);
            transform.DOScaleY(0.005f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            transform.parent.GetChild (0).gameObject.SetActive (false);
            yield return new WaitForSeconds(0.5f);
            transform.DOLocalMoveY(0, 0.5f);
            transform.DOScaleY(0.01f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            transform.parent.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Scale Y shrinks to 0 while local Z moves to -0.0028 over 1 s, then both return to 0.5 and 0,
    /// a 2 s cycle.
    /// </summary>
    public IEnumerator ObstracleNeedleAnimTime()
    {
        while(true)
        {
            transform.DOScaleY(0f, 1f);
            transform.DOLocalMoveZ(-0.0028f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOScaleY(0.5f, 1f);
            transform.DOLocalMoveZ(0f, 1f);
            yield return new WaitForSeconds(1f);
        }
    }

    public void ObstracleGutou() {
        // FastBeyond360 keeps the full 180-degree turn instead of the shortest path; the Yoyo loop
        // brings it back each 1.25 s.
        transform.DOBlendableRotateBy(new Vector3(0, 180, 0), 1.25f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Yoyo);
    }

	/// <summary>
	/// ran lies between 2.75 and 3.75 s. Child 0 flattens over 1.5 s, then children 0 and 1 are
	/// hidden for ran - 1.5 s, shown, and child 0 regrows over 1.5 s inside a 2 s wait. For ran =
	/// 3.25 a cycle lasts 1.5 + 1.75 + 2 = 5.25 s. The object needs at least two children.
	/// </summary>
	public IEnumerator HideOrShowWall () {
		while (true) {
			transform.GetChild (0).transform.DOScaleZ (0.001f, 1.5f);
			float ran = UnityEngine.Random.Range (5.5f, 7.5f) / 2;
			yield return new WaitForSeconds (1.5f);
			if (transform.GetChild (0) != null) {
				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (false);
			}
			yield return new WaitForSeconds (ran - 1.5f);

			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild (1).gameObject.SetActive (true);
			transform.GetChild (0).transform.DOScaleZ (0.012f, 1.5f);
			yield return new WaitForSeconds (2f);
		}
	}

	/// <summary>
	/// Both children blink together: 0.5 s on, 0.5 s off.
	/// </summary>
	public IEnumerator ObstacleHideOrShowWall () {
		while (true) {
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild (1).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			transform.GetChild (0).gameObject.SetActive (false);
			transform.GetChild (1).gameObject.SetActive (false);
			yield return new WaitForSeconds (0.5f);
		}
	}

	/// <summary>
	/// A smaller, faster bob than the dun/zone one in StartFunction: 0.001 up and back every 0.5 s.
	/// </summary>
	public void PropDunAndZone () {
		float posY = transform.localPosition.y;
		transform.DOLocalMoveY(posY + 0.001f, 0.5f).SetLoops(-1, LoopType.Yoyo);
	}

	/// <summary>
	/// Alternates between local rotations (0,0,0) and (0,180,0), each reached in 0.5 s and held for
	/// 0.5 s, so a swing takes 1 s.
	/// </summary>
	IEnumerator LRGOAnimTime() {
		transform.Rotate (Vector3.zero);
		while (true) {
			transform.DOLocalRotate (new Vector3(0, 0, 0), 0.5f, RotateMode.FastBeyond360);
			if (isgutoumusic) {
				RENLAVO.DDDelay.DelayCall (0.3f, () => {
					GamePool.Music骨头();
				});
			}
			yield return new WaitForSeconds (1f);
			transform.DOLocalRotate (new Vector3(0, 180, 0), 0.5f, RotateMode.FastBeyond360);
			if (isgutoumusic) {
				RENLAVO.DDDelay.DelayCall (0.3f, () => {
					GamePool.Music骨头();
				});
			}
			yield return new WaitForSeconds (1f);
		}
	}

	/// <summary>
	/// Rotations are per physics step, so speeds follow the fixed timestep; at Unity's default 0.02
	/// s, 3 degrees per step is 150 degrees per second.
	/// </summary>
	private void FixedUpdate () {
		if (isLrgo) {
			if(isCam){
				// By default this is the camera's height above the obstacle. If a role exists, it
				// becomes role.y - obstacle.y + 1.5, so the check passes once the role is less
				// than 3.5 above. For example, obstacle y 10 and role y 13 give 4.5, which
				// triggers the check.
				float length = cam.transform.position.y - transform.position.y;
				GameObject role=GameObject.Find("role");
				if(role!=null){
					length=role.transform.position.y-(transform.position.y+3.5f)+5;
				}
				if(length < 5){
					isCam=false;
					if(GamePref.sInstance.MusicBtnOn==0){
						// Instantiating a component clones its whole prefab GameObject; parenting
						// it here makes the sound follow this obstacle and be destroyed with it.
						AudioSource au=GameObject.Instantiate(DDResourcesDD.Load<GameObject>("Prefabs/MusicLaser 1").transform.GetComponent<AudioSource>());
						au.transform.SetParent(transform);
					}
				}
			}
			transform.Rotate (new Vector3 (0, 1f, 0), 3f, Space.Self);
		}
		if (isTxing) {
			transform.Rotate (new Vector3 (0, 1f, 0), 1.5f);
		}
		if (isObstacleSheXian) {
			// Only the axis direction matters, so this is 1 degree per step about the local Z
			// axis.
			transform.Rotate (new Vector3 (0, 0, 0.65f), 1f, Space.Self);
		}
	}
}
