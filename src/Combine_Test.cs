/*
 * Merges every child mesh into one mesh on this object at start. Each source becomes its own
 * submesh, paired by index with the materials collected from the child renderers.
 */
using UnityEngine;

public class Combine_Test : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Materials are paired to submeshes by array position. This relies on the MeshRenderer and
        // MeshFilter lists coming back in the same order and count.
        MeshRenderer[] meshs = GetComponentsInChildren<MeshRenderer>();
        Material[] materials = new Material[meshs.Length];
        for (int i = 0; i < meshs.Length; i++)
        {
            materials[i] = meshs[i].sharedMaterial;
        }
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        // This object's own MeshFilter is included in the search. Its object gets deactivated in
        // the loop along with the children.
        CombineInstance[] combines = new CombineInstance[filters.Length];
        for (int i = 0; i < filters.Length; i++)
        {
            combines[i].mesh = filters[i].sharedMesh;
            combines[i].transform = filters[i].transform.localToWorldMatrix;
            filters[i].gameObject.SetActive(false);
        }
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        // Passing false for mergeSubMeshes keeps one submesh per source, so each keeps its
        // material.
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combines, false);
        // This reactivates the root, which the loop above switched off, so the combined mesh
        // shows.
        transform.gameObject.SetActive(true);
        transform.GetComponent<MeshRenderer>().sharedMaterials = materials;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
