/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using RENLAVO;
public class GameManager : MonoBehaviour
{
}
