// Stand-in for the Unity engine: data components (renderers, materials, meshes, camera, canvas, animator, particles, audio, text mesh)
using System.Collections.Generic;

namespace UnityEngine;

public class Material : Object
{
    Dictionary<string, Color> colors = new Dictionary<string, Color>();

    // blank material for the host: new Material { name = "Color3" }
    public Material() => name = "Material";
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
    public void SetColor(string property, Color value) => colors[property] = value;

    internal Material Copy()
    {
        var m = new Material { name = name + " (Instance)" };
        m.colors = new Dictionary<string, Color>(colors);
        return m;
    }
}

public class Renderer : Component
{
    Material[] mats = new Material[0];
    bool ownFirst;
    public bool enabled = true;
    public int sortingOrder;

    public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { mats = new[] { value }; ownFirst = false; } }
    public Material[] sharedMaterials { get => (Material[])mats.Clone(); set { mats = (Material[])value.Clone(); ownFirst = false; } }

    // like Unity, reading material gives this renderer its own copy of the shared one
    public Material material
    {
        get
        {
            if (!ownFirst && mats.Length > 0 && mats[0]) { mats[0] = mats[0].Copy(); ownFirst = true; }
            return sharedMaterial;
        }
        set { sharedMaterial = value; }
    }
}

public class MeshRenderer : Renderer { }
public class ParticleSystemRenderer : Renderer { }

public class TrailRenderer : Renderer
{
    public float time = 5f;
}

public class LineRenderer : Renderer
{
    Vector3[] points = { Vector3.zero, new Vector3(0, 0, 1) };
    public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
    public void SetPosition(int index, Vector3 position) => points[index] = position;
    public Vector3 GetPosition(int index) => points[index];
}

public class Mesh : Object
{
    public int subMeshCount { get; private set; } = 1;

    // blank meshes: only the number of combined meshes is kept
    public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
    {
        subMeshCount = mergeSubMeshes ? 1 : combine.Length;
    }
}

public struct CombineInstance
{
    public Mesh mesh { get; set; }
    public Matrix4x4 transform { get; set; }
}

public class MeshFilter : Component
{
    public Mesh sharedMesh;
    public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
}

public class Skybox : Behaviour
{
    public Material material;
}

// Camera maths: viewport (0..1, 0..1, z = distance in front of the camera) to world. Orthographic: the view is
// 2*orthographicSize high and aspect*that wide; perspective: fieldOfView (vertical, degrees) at distance z.
// The point is then placed by the camera's position and rotation (looking along its forward axis).
public class Camera : Behaviour
{
    public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
    public bool orthographic;
    public float orthographicSize = 5f;
    public float fieldOfView = 60f;
    public float nearClipPlane = 0.3f;

    // the first enabled camera tagged "MainCamera" on an active object
    public static Camera main
    {
        get
        {
            foreach (var root in Host.Roots())
                foreach (var cam in root.GetComponentsInChildren<Camera>())
                    if (cam.enabled && cam.tag == "MainCamera") return cam;
            return null;
        }
    }

    public Vector3 ViewportToWorldPoint(Vector3 v)
    {
        float aspect = (float)Screen.width / Screen.height;
        float h = orthographic ? 2 * orthographicSize : 2 * v.z * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        var local = new Vector3((v.x - 0.5f) * h * aspect, (v.y - 0.5f) * h, v.z);
        return transform.position + transform.rotation * local;
    }

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
    }
}

public class Canvas : Behaviour
{
    public bool overrideSorting;
    public int sortingOrder;
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    public float speed = 1f;
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
}

public class ParticleSystem : Component
{
    public Color startColor = Color.white;
}

public class TextMesh : Component
{
    string value = "";

    public string text { get { return value; } set { Host.ShowText(this, ref this.value, value); } }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool mute, loop;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}
