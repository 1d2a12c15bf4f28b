/*
 * Turns the object about its y axis from touch drags. On each physics step while cylinder movement
 * is on, it raises both this object and /CylinderCopy by the shared speed minus its reduction.
 * Start registers RotateCylinder with the DDTouchSingle on the same object. Rotation is ignored
 * while the shared isFail flag is set or an ad of its own is showing. OnGUI tracks mouse drag
 * offsets, and HideRole either loads main or hides the role.
 */
using RENLAVO;
using UnityEngine;

public class MouseControllView : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    private float m_minimumY;
    private float m_maximumY;
    private float m_rotationY;

    RotationAxes m_axes = RotationAxes.MouseX;
    float m_sensitivityX = 4F; //左右圆柱体转动的速率
    float m_minimumX = -360F;
    float m_maximumX = 360F;
    float m_speed = 2.0F;
    //球是否下落
    public bool isfirst = true;
    private Rigidbody rigidbody;
    private Vector3 torque;
    private float m_guanxing;
    private float m_timer;
    private float m_timer1;
    private float m_rotlength;

    private Quaternion qua;
    private float m_guanxingsave;
    private bool isguanxing;
    private GameObject cylinder;
    public GameObject startGo;
    private Vector2 first;
    private bool isDrag;
    private float Posx;
    private Vector2 secondPos1;
    private GameObject cylinderCopy;
    private Vector2 firstPos = new Vector2(0f, 0f);
    private float moveSpeed = 0.8f;//移动速度
    private float moveTimeScale = 4500;// 手机移动速度 
    // Use this for initialization
    void Start()
    {
        cylinder = GameObject.Find("/Cylinder");
        cylinderCopy = GameObject.Find("/CylinderCopy");
        // Requires a DDTouchSingle component on this same object.
        transform.GetComponent<DDTouchSingle>().AddCallback(RotateCylinder);
    }

    public bool RotateCylinder(DDTouch touch)
    {
        if (touch.Phase == TouchPhase.Began)
        {
            if (isfirst)
            {
                isfirst = false;
            }
            // Stored at Began regardless of the fail or ad state.
            firstPos = touch.DeltaPosition;
        }
        if (!DontDestroy.Instance.isFail && !DDAd.sInstance.SelfAdIsShowing())
        {
            if (touch.Phase == TouchPhase.Moved)
            {
                Vector2 deltaPosition = touch.DeltaPosition;
                // Rotate with a Vector3 turns in local space. Each unit of horizontal delta turns
                // -0.8 degrees about y, so a drag of 10 to the right gives -8 degrees.
                transform.Rotate(deltaPosition.x * Vector3.down * moveSpeed);
            }
            if (touch.Phase == TouchPhase.Ended)
            {
            }
        }
        return true;
    }

    void OnGUI()
    {
        if (Event.current.type == EventType.MouseDown)
        {
            first = Event.current.mousePosition;
        }

        // isDrag is cleared on every GUI event and set only during a drag event. Posx holds the
        // horizontal offset from the last mouse-down point.
        isDrag = false;
        if (Event.current.type == EventType.MouseDrag)
        {
            isDrag = true;
            secondPos1 = Event.current.mousePosition;
            Vector2 dir = secondPos1 - first;
            Posx = dir.x;
        }
    }

    public void HideRole()
    {
        // With no role found, the main scene is loaded through DDLoadLevel.LoadRoot. Otherwise the
        // root-level role object is deactivated.
        if (GameObject.Find("role") == null)
        {
            DDLoadLevel.LoadRoot("main");
        }
        else
        {
            GameObject.Find("/role").gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
       
        // Movement freezes while isFail is set.
        if (!DontDestroy.Instance.isFail)
        {
            if (DontDestroy.Instance.isCylinderMove)
            {
                // Moves by the difference per physics step. Example: a speed of 0.05 minus a
                // reduction of 0.01 raises both objects by 0.04 each step, until Dragon changes
                // the reduction.
                cylinderCopy.transform.position += new Vector3(0, DontDestroy.Instance.cylinderMoveSpeed - DontDestroy.Instance.mulCylinderMoveSpeed, 0);
                transform.position += new Vector3(0, DontDestroy.Instance.cylinderMoveSpeed - DontDestroy.Instance.mulCylinderMoveSpeed, 0);
            }
        }
    }
}
