/*
 * Shows a "3, 2, 1, 0" bomb countdown on a TextMesh and then detonates. The countdown pauses one
 * second per number. If DontDestroy.Instance.isFail becomes set, the remaining steps skip both the
 * text and the wait, and the optional countdown sound object is destroyed once. After the loop it
 * sets isBomb, plays the bomb sound and shows children 1 and 2. It ends the game through
 * BallRebound unless the game has already failed, then removes itself half a second later.
 */
using UnityEngine;
using System.Collections;

public class BoomText : MonoBehaviour {
    TextMesh boomText;
    bool isDes;
	// Use this for initialization
	void Start () {
        boomText = transform.GetComponent<TextMesh>();
        StartCoroutine(TextAnim());
	}
    IEnumerator TextAnim ()
    {
        GameObject go =null;
        // A ticking sound object is created only when MusicBtnOn is 0. It is parented here so it
        // is destroyed together with this text.
        if (GamePref.sInstance.MusicBtnOn == 0)
        {
            go = GamePool.MusicBombdidi(this).gameObject;
            go.transform.SetParent(transform);
        }
        
        for (int i = 3; i > 0; i--)
        {
            if (!DontDestroy.Instance.isFail)
            {
                boomText.text = i.ToString();
                yield return new WaitForSeconds(1);
            }
            else
            {
                if (!isDes)
                {
                    isDes = true;
                    if(go != null)
                    {
                        GameObject.Destroy(go.gameObject);
                    }
                }
            }
        }
        // This part runs even after a failure, so the explosion children still appear. Only the
        // GameOver call is skipped in that case.
        DontDestroy.Instance.isBomb = true;
        boomText.text = "0";
        GamePool.MusicBomb();
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        if(!DontDestroy.Instance.isFail)
        {
            GameObject.Find("role").GetComponent<BallRebound>().GameOver();
        }
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}
