/*
 * Broadcasts DesCollider to this object and its children, so each one that has a DesCollider
 * handler removes its own mesh collider.
 */
using UnityEngine;

public class DestoryCollider : MonoBehaviour {

	public void DestoryChildCollider()
	{
		BroadcastMessage ("DesCollider") ; 
	}
}
