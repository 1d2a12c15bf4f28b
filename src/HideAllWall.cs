/*
 * Acts as a gate in the list of /Cylinder's child segments. On start it deactivates every segment
 * after its own parent, and Show reactivates them up to and including the next segment tagged
 * HideAllWall. Each physics step it also spins its parent's first two children around the
 * cylinder. Once the role comes within range, it sets isDeath and the shared isHideDeath flag
 * once.
 */
using UnityEngine;

public class HideAllWall : MonoBehaviour
{
    private GameObject cam;
    private bool isHide;
    private GameObject par;
    public bool isDeath;
    private bool isStart;
    private GameObject role;
    private int nextHideWall = 1;

    /// <summary>
    /// On a re-enable after Start, references are found again and the later segments are hidden
    /// again.
    /// </summary>
    private void OnEnable()
    {
        if (isStart)
        {
            cam = GameObject.Find("3DCamera");
            par = GameObject.Find("/Cylinder");
            Hide();
        }
    }

    void Start()
    {
        cam = GameObject.Find("3DCamera");
        par = GameObject.Find("/Cylinder");
        Hide();
        isStart = true;
    }
    
    private void FixedUpdate()
    {
        if (!isDeath)
        {
            float length = cam.transform.position.y - transform.position.y;
            role= GameObject.Find("role");
            if (role != null)
            {
                // The added 3 cancels in the test, so this fires once the role's y is below this y
                // + 1.5.
                length = role.transform.position.y - (transform.position.y + 1.5f) + 3;
            }
            if (length <3)
            {
                isDeath = true;
                DontDestroy.Instance.isHideDeath = true;
                RENLAVO.DDLog.Log(DontDestroy.Instance.isHideDeath);
            }
        }
        // Turns 1.5 degrees per physics step about the vertical line through the cylinder, so the
        // parent needs at least two children.
        transform.parent.GetChild(0).RotateAround(par.transform.position, Vector3.up, 1.5f);
        transform.parent.GetChild(1).RotateAround(par.transform.position, Vector3.up, 1.5f);
    }
    private void Hide()
    {
        // The index is read in /Cylinder's child list, so the parent should be one of its direct
        // children. Example: index 2 with 6 segments hides segments 3, 4 and 5.
        int index = transform.parent.GetSiblingIndex();
        for (int i = index + 1; i < par.transform.childCount; i++)
        {
            par.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void Show()
    {
        int index = transform.parent.GetSiblingIndex();
        // Needs at least four children under the parent.
        transform.parent.transform.GetChild(3).gameObject.SetActive(false);
            for (int i = index + 1; i < par.transform.childCount; i++)
        {
            par.transform.GetChild(i).gameObject.SetActive(true);
            // The tag is checked after activation, so the next gate is shown too. Its own Start or
            // OnEnable then hides the segments beyond it.
            if (par.transform.GetChild(i).tag == "HideAllWall")
            {
                return;
            }
        }
    }
   
}
