using UnityEngine;

[System.Serializable]
public class LevelGame : MonoBehaviour
{
    public Transform curentBeam;
    public BombClass bomb;
    public CameraStartPosition cameraStartPosition;
    
    private bool _removeBomb;
    private float _lastClickTime = -100;
    private static float _aeroBombTime = 0;
    
    public virtual void Start()
    {
        CameraClass.SetStartPosition(cameraStartPosition);
    }
    
    /// <summary>
    /// The fall outlives the instance, so OnDestroy ends it for the next scene.
    /// </summary>
    public virtual void OnDestroy()
    {
        _aeroBombTime = 0;
    }
    
    public virtual void Update()
    {
        CameraClass.UpdateCam();
        CONST.CrashGameUpdate(Time.deltaTime);
        if (_aeroBombTime > 0)
            _aeroBombTime -= Time.deltaTime;
    }
    
    public bool IsCurentBeamUnder(Ray ray, bool checkBomb)
    {
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 100))
            return false;
        return hit.transform == curentBeam || (checkBomb && hit.transform == bomb.transform);
    }
    
    /// <summary>
    /// On the beam the bomb shows at the hit point; with checkBomb a hit on the bomb leaves it as
    /// it is; anywhere else it is marked for removal.
    /// </summary>
    public void MoveRemoveBomb(Ray ray, bool checkBomb)
    {
        RaycastHit hit;
        bool onBeam = Physics.Raycast(ray, out hit, 100) && hit.transform == curentBeam;
        _removeBomb = !onBeam && !(checkBomb && hit.transform == bomb.transform);
        if (onBeam)
        {
            bomb.gameObject.active = true;
            bomb.transform.position = hit.point;
        }
    }
    
    public void NeedRemoveBomb()
    {
        if (_removeBomb)
            bomb.gameObject.active = false;
    }
    
    /// <summary>
    /// A second click within 0.3 s drops the aerobomb.
    /// </summary>
    public void WaitForDoubleClick()
    {
        if (Time.time - _lastClickTime < 0.3f)
            _aeroBombTime = CONST.aeroBombFallTime;
        _lastClickTime = Time.time;
    }
    
    public static bool IsAeroBomb()
    {
        return _aeroBombTime > 0;
    }
}
