/*
 * Runs the title screen. Start shows the banner only when no subscription flag is set, and resets
 * two purchase flags once the stored subscription day count has passed. It then selects the new
 * title layer and ball, and either starts animTime (when DontDestroyReal.Instance.isFirst is set)
 * or scales the buttons in directly. Last, it fits the scroll view and buy panel to the screen
 * aspect. animTime drops each title child into place, pops the buttons and starts XuanGuanAnimTime
 * on taptoStartGo. It then loops the ball bouncing on title child 3 until CloseAllAnimationBallUp
 * stops all coroutines and flies the ball away. InputGQBtn stores a typed level number and loads
 * the main scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

using RENLAVO;

public class TittleAnimation : MonoBehaviour {

	public GameObject musicGo, roleGo, taptoStartGo;
	private GameObject xiaoqiu;//新旧版小球
	public GameObject xiaoqiuOld,xiaoqiuNew;//旧版小球,新版小球
	public GameObject scrollView, I1;
	public GameObject appBtn, pinglunBtn, adBtn, shakeBtn, buyPanel, buyText, deleteFile;
	public List<GameObject> tittleGo = new List<GameObject>();//关卡图片

	public GameObject tittleOldGo;//旧版图片层
	public GameObject tittleNewGo;//新版图片层
	private GameObject tGo;//新旧版图片层
	/// <summary>
	/// Children of tGo with an index below this land at ay, except child 3, which lands at ayi; the
	/// rest land at ay1. Start leaves it at 7.
	/// </summary>
	private int midIndex=6;//图片层分割点
	/// <summary>
	/// ay, ay1 and ayi are world y targets taken in Start at 0.85, 0.725 and 0.835 of the screen.
	/// screenScale is the screen aspect divided by 9:16.
	/// </summary>
	private float ay, ay1, ayi, screenScale, screenHeight;
	public InputField inputGQ;
	public GameObject inputGQBtn;

	// Use this for initialization
	void Start () {
        if (GamePref.sInstance.WeekSubscription || GamePref.sInstance.MonthSubscription || GamePref.sInstance.YearSubscription) { }
        else
        {
            DDAd.sInstance.BannerAdShow();//广告Banner
        }
		// An empty stored date skips the expiry check. A non-empty one goes through
		// DateTime.Parse, which throws FormatException on text that is not a date.
		if (GamePref.sInstance.RecordSubscriptionDay记录订阅日期 != string.Empty) {
			System.DateTime dt1=System.DateTime.Now;
			System.DateTime dt2=System.DateTime.Parse(GamePref.sInstance.RecordSubscriptionDay记录订阅日期);
			// Whole elapsed days must exceed the stored count. Recorded 10 days ago with a count
			// of 7 gives 10 > 7, and both flags drop to 0; at exactly 7 days they stay.
			if((dt1-dt2).Days>GamePref.sInstance.RecordSubscriptionNum记录订阅天数){//订阅
	            GamePref.sInstance.IsBuyAllRole是否购买所有人物 = 0;
            	GamePref.sInstance.IsSubscription是否有订阅保护罩 = 0;
			}
		}
		
		ay = RENLAVO.DDPositionAt.getPositionAtDivice100 (0.1f, 0.85f).y;
		ay1 = RENLAVO.DDPositionAt.getPositionAtDivice100 (0.1f, 0.725f).y;
		ayi = RENLAVO.DDPositionAt.getPositionAtDivice100 (0.1f, 0.835f).y;
		//新旧版本图片显示
		tittleOldGo.gameObject.SetActive(true);
		tGo=tittleOldGo;
		midIndex=6;
		xiaoqiu=xiaoqiuOld;
		tittleOldGo.gameObject.SetActive(false);		
		tittleNewGo.gameObject.SetActive(true);
		tGo=tittleNewGo;
		midIndex=7;
		xiaoqiu=xiaoqiuNew;

		if(DontDestroyReal.Instance.isFirst){
			StartCoroutine (animTime ());
		} else {
			deleteFile.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutBack);
			musicGo.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutBack);

			// A MusicBtnOn of 1 means muted: child 0 of the music button is shown and both audio
			// and music are disabled. Any other value enables them.
			if(GamePref.sInstance.MusicBtnOn == 1) {
				musicGo.transform.GetChild(0).gameObject.SetActive(true);
				RENLAVO.DDPool.SetAudioEnabled (false);
				RENLAVO.DDPool.SetMusicEnabled (false);
			}else {
				RENLAVO.DDPool.SetAudioEnabled (true);
				RENLAVO.DDPool.SetMusicEnabled (true);
			}

			roleGo.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutBack);
			shakeBtn.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutBack);
		}

		//pc上适配
		screenScale = Screen.width * 1.0f / Screen.height * 1.0f / (9.0f / 16);
		// Wider screens widen the scroll view and stretch the buy panel in x. Narrower ones grow
		// the height instead: at 0.8 the view becomes 720 by 1285 and the panel's y scale 1.25.
		if (screenScale >= 1) {
			scrollView.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(720 * screenScale, 1028);
			buyPanel.transform.localScale = new Vector3(1 * screenScale, 1, 1);
			buyText.transform.position=RENLAVO.DDPositionAt.getPositionAtDivice100 (0.5f, 0.15f);
		} else {
			scrollView.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1028 / screenScale);
			buyPanel.transform.localScale = new Vector3(1, 1 / screenScale, 1);
			buyText.transform.position=RENLAVO.DDPositionAt.getPositionAtDivice100 (0.5f, 0.15f * (screenScale));
			//ui横向放大
			buyPanel.transform.GetChild(4).GetChild(0).transform.localScale = new Vector3(1, 1 * screenScale, 1);
			buyPanel.transform.GetChild(5).GetChild(0).transform.localScale = new Vector3(1, 1 * screenScale, 1);
			buyPanel.transform.GetChild(6).GetChild(0).transform.localScale = new Vector3(1, 1 * screenScale, 1);
		}

		I1.transform.DOMoveY(ayi, 0);
	}
	//标题动画
	IEnumerator animTime()
	{
		//等坐标归零后往上移动
		int i = 0;
		// Each child is first lifted 5 units instantly, so the next loop tweens it down into place
		// at 0.05 s intervals.
		for(i=0;i<tGo.transform.childCount;i++){
			tGo.transform.GetChild(i).transform.DOMoveY(tGo.transform.GetChild(i).transform.position.y + 5, 0);
		}
		for (i = 0; i <tGo.transform.childCount; i++)
		{
			// With midIndex 7, children 0 to 6 go to ay except child 3, which goes to ayi; later
			// children go to ay1.
			if (i < midIndex)
			{
				if (i == 3)
				{
					tGo.transform.GetChild(i).transform.DOMoveY(ayi, 0.2f).SetEase(Ease.OutBack);
				}
				else
				{
					tGo.transform.GetChild(i).transform.DOMoveY(ay, 0.2f).SetEase(Ease.OutBack);
				}
			}
			else
			{
				tGo.transform.GetChild(i).transform.DOMoveY(ay1, 0.2f).SetEase(Ease.OutBack);
			}
			yield return new WaitForSeconds(0.05f);
		}
		deleteFile.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		musicGo.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		
		if (GamePref.sInstance.MusicBtnOn == 1) {
			musicGo.transform.GetChild(0).gameObject.SetActive(true);
			RENLAVO.DDPool.SetAudioEnabled(false);
			RENLAVO.DDPool.SetMusicEnabled(false);
		} else {
			RENLAVO.DDPool.SetAudioEnabled(true);
			RENLAVO.DDPool.SetMusicEnabled(true);
		}
		
		roleGo.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		shakeBtn.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		yield return new WaitForSeconds(0.3f);

		StartCoroutine (XuanGuanAnimTime (taptoStartGo));
		xiaoqiu.transform.DOLocalMoveY(50, 0.4f);

		yield return new WaitForSeconds(0.3f);
		// pos is child 3's rest height after its drop. Each squash lowers it by 0.15 and scales
		// its y to 0.85, then returns it to pos.
		float pos = tGo.transform.GetChild(3).transform.position.y;
		tGo.transform.GetChild(3).transform.DOScaleY(0.85f,0.1f);
		tGo.transform.GetChild(3).transform.DOMoveY(pos-0.15f,0.1f);
		yield return new WaitForSeconds (0.1f);
		tGo.transform.GetChild(3).transform.DOScaleY(1,0.05f);
		tGo.transform.GetChild(3).transform.DOMoveY(pos,0.05f);
		xiaoqiu.transform.DOLocalMoveY(140, 0.2f);
		yield return new WaitForSeconds(0.2f);
		// Endless ball bounce lasting 0.425 s per cycle. It ends only when the coroutine is
		// stopped, as in CloseAllAnimationBallUp, or when the object is disabled or destroyed.
		while (true) {
			xiaoqiu.transform.DOLocalMoveY(40, 0.2f).SetEase(Ease.Linear);
			yield return new WaitForSeconds(0.125f);
			xiaoqiu.transform.DOScaleY(xiaoqiu.transform.localScale.y * 0.5f,0.1f);
			tGo.transform.GetChild(3).transform.DOScaleY(0.85f,0.05f);
			tGo.transform.GetChild(3).transform.DOMoveY(pos-0.15f,0.1f);
			yield return new WaitForSeconds (0.1f);
			// Sets the ball's y scale back to 50 rather than doubling the halved value;
			// CloseAllAnimationBallUp resets it to 50 too.
			xiaoqiu.transform.DOScaleY(50,0.1f);
			tGo.transform.GetChild(3).transform.DOScaleY(1.1f,0.1f);
			tGo.transform.GetChild(3).transform.DOMoveY(pos+.05f,0.1f);
			xiaoqiu.transform.DOLocalMoveY(140, 0.2f);
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Pops img4 to full scale with a bounce, then loops a 1.1 by 0.9 squash every 1.1 s.
	/// </summary>
	IEnumerator XuanGuanAnimTime(GameObject img4){
		img4.transform.DOScale (Vector3.one, 0.6f).SetEase(Ease.OutBounce, 2f);
		yield return new WaitForSeconds (0.6f);
		while (true) {
			img4.transform.DOScaleX (1.1f, 0.6f);
			img4.transform.DOScaleY (0.9f, 0.6f);
			yield return new WaitForSeconds (0.5f);
			img4.transform.DOScaleX (1f, 0.6f);
			img4.transform.DOScaleY (1f, 0.6f);
			yield return new WaitForSeconds (0.6f);
		}
	}

	/// <summary>
	/// Hops go1 around local height currentY: down 20, up 10, back with two smaller wobbles, then a
	/// 2 s pause, for 2.35 s per cycle.
	/// </summary>
	IEnumerator nextGQ下一关跳动Time(GameObject go1,float currentY){
		while (true) {
			go1.transform.DOLocalMoveY(currentY - 20, 0.1f);
			go1.transform.DOScaleX(1.2f,0.15f);
			go1.transform.DOScaleY(0.75f,0.15f);
			yield return new WaitForSeconds(0.1f);
			go1.transform.DOLocalMoveY(currentY + 10 , 0.1f);
			go1.transform.DOScale(Vector3.one,0.1f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds(0.1f);
			go1.transform.DOLocalMoveY(currentY , 0.1f).SetEase(Ease.OutBack);	
			go1.transform.DOScaleX(1.2f,0.05f);
			go1.transform.DOScaleY(0.9f,0.05f);
			yield return new WaitForSeconds(0.05f);
			go1.transform.DOScale (Vector3.one, 0.05f);
			yield return new WaitForSeconds(0.05f);
			go1.transform.DOScaleX(1.1f,0.05f);
			go1.transform.DOScaleY(0.95f,0.05f);
			yield return new WaitForSeconds(0.05f);
			go1.transform.DOScale (Vector3.one, 0.05f);
			yield return new WaitForSeconds(2f);
		}
	}
	public void CloseAllAnimationBallUp(){
		// Halts every coroutine on this behaviour, including animTime and XuanGuanAnimTime; tweens
		// already started keep running.
		StopAllCoroutines();
		xiaoqiu.transform.DOScaleY (50, 0f);
		tGo.transform.GetChild(3).transform.DOScaleY(1,0f);
		xiaoqiu.transform.DOLocalMoveY (300, 0.5f);
		Destroy (xiaoqiu.gameObject, 0.5f);
	}

	public void InputGQBtn(){
		// Empty or non-numeric text leaves the level as it is, and the scene is not loaded then.
		int guanqia;
		if (!int.TryParse (inputGQ.text, out guanqia)) return;
		GamePref.sInstance.CurrentGuanQia当前关卡 = guanqia;	
		DDLoadLevel.LoadRoot ("main");
	}
}
