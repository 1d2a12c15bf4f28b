/*
 * Enables its BoxCollider one second after the camera comes within 2.5 units above it. When the
 * role touches it, it shows its first child and scales that child to (0.4, 2, 0.4) over one
 * second.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HideOrShowDun : MonoBehaviour {
    private bool isShow;
    private GameObject cam;
    // Use this for initialization
    void Start()
    {
        cam = GameObject.Find("3DCamera");
    }
    // Update is called once per frame
    void Update()
    {
        // isShow makes the one-second delay start only once.
        if (!isShow)
        {
            if (cam.transform.position.y - transform.position.y < 2.5f)
            {
                isShow = true;
                StartCoroutine("ShowTime");
            }

        }
    }
    private void OnTriggerEnter(Collider collider)
    {
        // The childCount check avoids calling GetChild on an object with no children.
        if (collider.transform.name == "role" && transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).transform.DOScale(new Vector3(0.4f,2,0.4f), 1f);
        }
    }

    IEnumerator ShowTime()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<BoxCollider>().enabled = true;
    }
}
