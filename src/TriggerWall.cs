/*
 * A trigger handler that checks entries by the object named role against
 * DontDestroy.Instance.isFail.
 */
using UnityEngine;

public class TriggerWall : MonoBehaviour {
	public TriggerWall()
	{

	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.name == "role")
		{
			if (!DontDestroy.Instance.isFail)
			{
			}
		}
	}
}
