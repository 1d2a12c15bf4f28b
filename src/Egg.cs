/*
 * When the role first enters the trigger, sends any existing dragon companion away and attaches
 * one of three randomly chosen dragon objects to the role, then hides the egg.
 */
using DG.Tweening;
using UnityEngine;

public class Egg : MonoBehaviour
{
    private bool isCreate;

    private void OnTriggerEnter(Collider collider)
    {
        // isCreate keeps later entries from spawning again.
        if (!isCreate && collider.transform.name == "role")
        {
            isCreate = true;
            CreateSpring();
        }
    }

    private void CreateSpring()
    {
        // This runs before the new spawn is renamed dragon, so only the previous companion is told
        // to leave.
        if (GameObject.Find("role/dragon") != null)
        {
            GameObject dragon = GameObject.Find("role/dragon");
            dragon.transform.GetComponent<XiaoHuoLong>().DragonLeave();
        }

        //生成毒牛
        GameObject spring = null;
        // Integer Random.Range excludes the upper bound, so the result is 1, 2 or 3, and every
        // case assigns spring.
        switch (Random.Range(1, 4))
        {
            case 1:
                spring = GamePool.Dragon1(this);
                break;
            case 2:
                spring = GamePool.Dragon2(this);
                break;
            case 3:
                spring = GamePool.Dragon3(this);
                break;

        }
        spring.transform.SetParent(GameObject.Find("role").transform);
        spring.transform.localPosition = Vector3.zero;
        spring.transform.DORotate(new Vector3(0,-180,0),0);
        spring.transform.localScale = Vector3.one*0.1f;
        spring.transform.name = "dragon";
        // Hiding the renderer leaves this object and its trigger in place; isCreate blocks any
        // repeat.
        transform.GetComponent<MeshRenderer>().enabled = false;
        Destroy(transform.GetChild(0).gameObject);
    }

}
