/*
 * Fades an outline over lifeCycle seconds by setting the alpha of the outline colour to the time
 * remaining, then destroys the object.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{
    public float lifeCycle = 2.0f;

    float startTime;
    Material mat;

    void Start()
    {
        startTime = Time.time;
        MeshRenderer r = GetComponent<MeshRenderer>();

        // 如果有MeshRender组件的话，材质在运行构造时可用
        if (!r || !r.material)
        {
            // Disabling the component stops Update, so without a renderer and material the object
            // neither fades nor destroys itself.
            enabled = false;
            return;
        }
        // Reading renderer.material gives this renderer its own material copy, so the fade affects
        // only this object.
        mat = r.material;
    }

    void Update()
    {
        float delta = Time.time - startTime;

        // 生命周期结束后就删除对象
        if (delta > lifeCycle)
        {
            // 这个对象还没执行完所有动作，但就要被删除了
            DestroyImmediate(gameObject);
            return;
        }

        float delta2 = lifeCycle - delta;

        // 我们在交互效果中用到了outline着色器。
        // 我们会用设置outline的alpha通道来手动的开启或关闭outline, 以便让对象可以渐隐。
        if (mat)
        {
            Color color = mat.GetColor("_OutlineColor");
            // The alpha equals the seconds left. With the default of 2 it stays above 1 for the
            // first second and only falls from 1 to 0 in the last second.
            color.a = delta2;
            mat.SetColor("_OutlineColor", color);
        }
    }
}
