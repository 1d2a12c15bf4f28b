/*
 * Clears the selection state of every role under this object by sending SetIsClickFalse to it and
 * its descendants through BroadcastMessage.
 */
using UnityEngine;

public class RoleManager : MonoBehaviour {
    public void SetChildIsClickFalse() {
        BroadcastMessage("SetIsClickFalse");
    }
}
