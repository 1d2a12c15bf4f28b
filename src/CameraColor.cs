/*
 * Sets the skybox material from GamePref.sInstance.ColorIndex and may slowly rotate this object.
 * Only the values 10, 20, 30, 40 and 50 change the material; any other index leaves the existing
 * skybox untouched. Indexes 10 and 30 also enable child 1.
 */
using UnityEngine;

public class CameraColor : MonoBehaviour {

    Camera cam;
    Color bg_color1;
    Color bg_color2;
    Skybox bg;
    bool isRotate;
    float timer = 5;
    // Use this for initialization
    void Start () {
        bg = transform.GetComponent<Skybox>();
        switch (GamePref.sInstance.ColorIndex)
        {
            // Indexes 10 and 40 share material Color56 and both turn on rotation. Index 10 differs
            // only by also showing child 1.
            case 10:
                bg.material = RENLAVO.DDResourcesDD.Load<Material>("Materials/Color56");
                transform.GetChild(1).gameObject.SetActive(true);
                isRotate = true;
                break;
            case 20:
                bg.material = RENLAVO.DDResourcesDD.Load<Material>("Materials/Color57");
                break;
            case 30:
                bg.material = RENLAVO.DDResourcesDD.Load<Material>("Materials/Color58");
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 40:
                bg.material = RENLAVO.DDResourcesDD.Load<Material>("Materials/Color56");
                isRotate = true;
                break;
            case 50:
                bg.material = RENLAVO.DDResourcesDD.Load<Material>("Materials/Color57");
                break;
        }
	}
    private void FixedUpdate()
    {
        if (isRotate)
        {
            // The turn is 0.05 degrees per physics step about the local x axis. With Unity's
            // default 0.02 s fixed step, that is 2.5 degrees per second.
            transform.Rotate(Vector3.right, 0.05f);
        }
    }
}
