using UnityEngine;

[System.Serializable]
public class GameMenu : MonoBehaviour
{
    public GameObject menu;
    
    private static GameMenu _menu;
    
    public virtual void Awake()
    {
        _menu = this;
    }
    
    public virtual void OnDestroy()
    {
        _menu = null;
    }
    
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            menu.SetActiveRecursively(!menu.active);
    }
    
    public static bool CanCameraUpdate()
    {
        return _menu == null || !_menu.menu.active;
    }
    
    /// <summary>
    /// The level waits while the aerobomb falls, so no click arms another.
    /// </summary>
    public static bool IsWaiting()
    {
        return LevelGame.IsAeroBomb();
    }
}
