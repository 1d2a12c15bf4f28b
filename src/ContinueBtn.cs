/*
 * Forwards button clicks to the BallRebound component on the "role" object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueBtn : MonoBehaviour {
	// Use this for initialization
	void Start () {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            // Only buttons not named "continue" are wired here. OnBtnClick is left for outside
            // wiring.
            if (name != "continue")
            {
                OnBtnGuangQuanClick();
            }
        });
    }
    public void OnBtnClick ()
    {
        Debug.Log("2");
        GameObject.Find("role").GetComponent<BallRebound>().ContinueBtn();
    }
    public void OnBtnGuangQuanClick()
    {
        GameObject.Find("role").GetComponent<BallRebound>().jindutiao进度条();
    }
}
