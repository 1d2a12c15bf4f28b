/*
 * Picks a material for the object this is attached to, based only on the GameObject's name and the
 * settings in GamePref.sInstance. Start applies it once. ChangeAllMaterial repeats the same name
 * dispatch and also caches an Image for an object named "BG". Material paths are built as
 * "Materials/Color{n}", offset from ColorIndex by part, or as "Materials/ColorGreen{ColorIndex}"
 * when PlayerMode小球还是人物 is not 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeMaterials : MonoBehaviour {
    Image bg_material;
    Color bg_color1;
    Color bg_color2;
    bool isColor;
    Camera cam1;

    // Use this for initialization
    void Start () {
        
                // Names not matched below get no material change. "FinalItem" reuses the wall
                // material.
                if (transform.name == "role")
                {
                    ChangeBallMaterial改变Ball材质();
                }
                if (transform.name == "CylinderCopy")
                {
                    ChangeCylinderMaterial改变支撑柱材质();
                }
                if (transform.name == "WallShow")
                {
                    ChangeWallMaterial改变Wall材质();
                }
                if (transform.name == "zhangai" || transform.name == "zhangaishuzhi")
                {
                    ChangeZhangAiMaterial改变ZhangAi材质();
                }
                if (transform.name == "FinalItem")
                {
                    ChangeWallMaterial改变Wall材质();
                }
           
        
      
	}

    public void ChangeAllMaterial()
    {
        if (transform.name == "role")
        {
            ChangeBallMaterial改变Ball材质();
        }
        if (transform.name == "CylinderCopy")
        {
            ChangeCylinderMaterial改变支撑柱材质();
        }
        if (transform.name == "WallShow")
        {
            ChangeWallMaterial改变Wall材质();
        }
        if (transform.name == "BG")
        {
            // "BG" is only handled here. The Image is cached, but no colour is applied in this
            // class.
            bg_material = GetComponent<Image>();
        }
        if (transform.name == "zhangai" || transform.name == "zhangaishuzhi")
        {
            ChangeZhangAiMaterial改变ZhangAi材质();
        }
        if (transform.name == "FinalItem")
        {
            ChangeWallMaterial改变Wall材质();
        }
    }
    public void ChangeCylinderMaterial改变支撑柱材质()
    {
        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            // In mode 0 each part type adds its own offset to ColorIndex: ball +0, cylinder +1,
            // wall +2, obstacle +3. For example, ColorIndex 10 gives Color10, Color11, Color12 and
            // Color13.
            transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex + 1));
        }
        else
        {
            // The non-zero mode uses no offset, so the cylinder and the wall load the same
            // ColorGreen material.
            transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/ColorGreen{0}", GamePref.sInstance.ColorIndex));
        }
    }
    public void ChangeWallMaterial改变Wall材质()
    {

        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex + 2));
        }
        else
        {
            transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/ColorGreen{0}", GamePref.sInstance.ColorIndex));
        }
        
    }
    public void ChangeBallMaterial改变Ball材质()
    {
        // The ball ignores PlayerMode小球还是人物 and always uses the un-offset Color{ColorIndex}.
        transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex));
       
    }
    
    public void ChangeTriggerMaterial改变Trigger材质()
    {
       
    }
    public void ChangeZhangAiMaterial改变ZhangAi材质()
    {
        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            transform.GetComponent<MeshRenderer>().enabled = true;
            transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex + 3));
            // In mode 0 a second sibling under the same parent is hidden, so only the recoloured
            // mesh shows.
            if (transform.parent.childCount > 1)
            {
                transform.parent.GetChild(1).gameObject.SetActive(false);
            }
        }
        else
        {
            if (transform.parent.name != "zhangaishuzhi")
            {
                // This reads the parent's second child without checking the count, so it assumes
                // the parent has at least two children. Only when that child is named "jian" is
                // the renderer enabled with ZhangAiRole.
                if (transform.parent.transform.GetChild(1).name == "jian")
                {
                    transform.GetComponent<MeshRenderer>().enabled = true;
                    transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/ZhangAiRole"));
                }
            }
            else
            {
                transform.GetComponent<MeshRenderer>().enabled = false;
            }

            if (transform.parent.childCount > 1)
            {
                // In the non-zero mode the second sibling is shown, which is the reverse of mode
                // 0.
                transform.parent.GetChild(1).gameObject.SetActive(true);
            }
            if (transform.tag == "FireOrWater")
            {
                // This runs last, so objects tagged "FireOrWater" stay hidden whatever the earlier
                // branches set.
                transform.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        
    }
}
