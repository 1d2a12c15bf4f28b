/*
 * Watches the vertical gap between the role (or the camera) and this object. Once they are close,
 * it sets isgutoumusic on the NewObstacle on the same object, and does so only once.
 */
using RENLAVO;
using UnityEngine;

public class GuTouMusic : MonoBehaviour
{
    private AudioSource gutoumusic;
    private GameObject cam;
    private NewObstacle newobstacle;
    private bool isplay;

    void Start()
    {
        gutoumusic = transform.GetComponent<AudioSource>();
        cam = GameObject.Find("3DCamera");
        // Expects a NewObstacle component on this same object.
        newobstacle = transform.GetComponent<NewObstacle>();
    }

    void Update()
   { 
        if (!isplay)
        {
            float length = cam.transform.position.y - transform.position.y;
            GameObject role = GameObject.Find("role");
            if (role != null)
            {
                // With a role the test reduces to role y < this y + 3.5. Without one, the camera's
                // height above this object is compared with 5.
                length = role.transform.position.y - (transform.position.y + 3.5f) + 5;
            }
            if (length < 5)
            {
                // isplay stops all later checks.
                isplay = true; 
                newobstacle.isgutoumusic = true;
            }
        }
    }
}
