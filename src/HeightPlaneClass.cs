using UnityEngine;

[System.Serializable]
public class HeightPlaneClass : MonoBehaviour
{
    private static HeightPlaneClass _plane;
    
    public virtual void Awake()
    {
        _plane = this;
    }
    
    public virtual void OnDestroy()
    {
        _plane = null;
    }
    
    /// <summary>
    /// The plane's height, or 0 while the scene has no plane.
    /// </summary>
    public static float GetValue()
    {
        if (_plane == null)
            return 0;
        return _plane.transform.position.y;
    }
}
