/*
 * Empty MonoBehaviour with no members or behaviour.
 */
using UnityEngine;

[System.Serializable]
public class InputManager : MonoBehaviour {
}
