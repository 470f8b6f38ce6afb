/*
 * Static factory that clones the boom, wood-fire and burn prefabs referenced by a scene instance
 * registered in Awake. Each create method falls back to FindObjectOfType when no instance is
 * registered.
 */
using UnityEngine;

[System.Serializable]
public class Prefabs : MonoBehaviour
{
    public BoomClass boomPrefab;
    public GameObject woodFirePrefab;
    public GameObject burnPrefab;
    
    private static Prefabs _prefabs;
    
    public virtual void Awake()
    {
        _prefabs = this;
    }
    
    public virtual void OnDestroy()
    {
        // Cleared so the next create call searches again instead of using a destroyed instance.
        _prefabs = null;
    }
        
    public static BoomClass CreateBoom(Vector3 point)
    {
        if (_prefabs == null)
            _prefabs = (Prefabs) GameObject.FindObjectOfType(typeof(Prefabs));
        
        BoomClass newBoom = (BoomClass)Instantiate(_prefabs.boomPrefab);
        // Only the boom is positioned; fire and burn clones keep their prefab position.
        newBoom.transform.position = point;
        
        return newBoom;
    }
    
    public static GameObject CreateFire()
    {
        if (_prefabs == null)
            _prefabs = (Prefabs) GameObject.FindObjectOfType(typeof(Prefabs));
        
        if (_prefabs.woodFirePrefab != null)
        {
            return (GameObject)Instantiate(_prefabs.woodFirePrefab);
        }
        
        // Returns null when no wood-fire prefab is assigned, so callers must check for null.
        return null;
    }
    
    public static GameObject CreateBurn()
    {
        if (_prefabs == null)
            _prefabs = (Prefabs) GameObject.FindObjectOfType(typeof(Prefabs));
        
        return (GameObject)Instantiate(_prefabs.burnPrefab);
    }
}
