/*
 * Triggers the bomb countdown when the player passes a wall item. It attaches a pooled BoomText to
 * the "role" object, replacing any earlier one, and hides the parent's sixth child.
 */
using UnityEngine;

public class BoomWallItem : MonoBehaviour {
    GameObject cam;
    bool isBoom;
	// Use this for initialization
	void Start () {
        cam = GameObject.Find("3DCamera");
    }
	
	// Update is called once per frame
	void Update () {
       if(!isBoom)
        {
            float dis = cam.transform.position.y - transform.position.y;
            GameObject role = GameObject.Find("role");
            if (role != null)
            {
                // When "role" exists, its height replaces the camera distance. The +3 cancels the
                // later < 3 test, so the trigger fires once role.y < item.y + 1.5. For example,
                // with the item at 10 and the role at 11.4, dis = 11.4 − 11.5 + 3 = 2.9.
                dis = (role.transform.position.y - (transform.position.y + 1.5f)) + 3;
            }
            if (dis < 3)
            {
                isBoom = true;
                if (GameObject.Find("role/BoomText") != null)
                {
                    // The earlier text is removed immediately, not at frame end, so the new object
                    // given the same name is the only "BoomText" under the role.
                    DestroyImmediate(GameObject.Find("role/BoomText").gameObject);
                }
                GameObject go = GamePool.BoomText(this);
                go.transform.SetParent(GameObject.Find("role").transform);
                // Character index 10 gets a lower text height, 0.31 instead of 0.64.
                if (GamePref.sInstance.PlayerIndex哪个角色 == 10)
                {
                    go.transform.localPosition = new Vector3(0, 0.31f, 0);
                }
                else
                {
                    go.transform.localPosition = new Vector3(0, 0.64f, 0);
                }
                go.transform.localScale = Vector3.one * 0.03f;
                go.transform.name = "BoomText";
                transform.parent.GetChild(5).gameObject.SetActive(false);
            }
        }
    }
}
