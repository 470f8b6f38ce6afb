using UnityEngine;

/// <summary>
/// The explosion that Prefabs.CreateBoom places.
/// </summary>
[System.Serializable]
public class BoomClass : MonoBehaviour
{
}
