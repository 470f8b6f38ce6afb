using UnityEngine;

/// <summary>
/// The bomb that LevelGame puts on the current beam.
/// </summary>
[System.Serializable]
public class BombClass : MonoBehaviour
{
}
