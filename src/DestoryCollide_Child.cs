/*
 * Deletes the MeshCollider on this object when it receives the DesCollider message.
 */
using UnityEngine;
public class DestoryCollide_Child : MonoBehaviour {

	public void DesCollider()
	{
		Destroy (transform.GetComponent<MeshCollider> ()); 
	}
}
