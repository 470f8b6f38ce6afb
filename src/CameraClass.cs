/*
 * Orbits the camera around a target point: x and y are yaw and pitch in degrees, distance is the
 * radius, and SetPosition puts the transform on that sphere around _currentTarget. Static methods
 * act on the single instance registered in Awake. UpdateCam, called from outside each frame, runs
 * mouse handling, aerobomb zoom and the smoothing in UpdatePosition. A press either drags a bomb
 * over a beam, rotates the camera once the pointer moves past a threshold, or counts as a click
 * passed to the level. MoveTo sets a goal that the smoothing approaches, and it skips the next
 * SetTarget call.
 */
using UnityEngine;

[System.Serializable]
public class CameraClass : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; most static methods do nothing while it is null.
	/// </summary>
	protected static CameraClass _camera;
    private static LevelGame _level;
	
    [HideInInspector] public float x = 0;
    [HideInInspector] public float y = 0;
	[HideInInspector] public float distance = 0;
    
	/// <summary>
	/// Point that _currentTarget eases toward; Vector3.zero means no target, and the view then
	/// falls back to half the height plane value.
	/// </summary>
	[HideInInspector] public Vector3 _target = Vector3.zero;
	[HideInInspector] public Vector3 _currentTarget = Vector3.zero;
    /// <summary>
    /// Smoothing goal packed as (yaw, pitch, distance); zero means none. A mouse press or any zoom
    /// clears it.
    /// </summary>
    private Vector3 _position = Vector3.zero;
    private Vector3 _startPosition = Vector3.zero;
    /// <summary>
    /// Remaining shake time, counted down in SetPosition; static, so it is reset in OnDestroy.
    /// </summary>
    private static float _shakeTime = 0;
    /// <summary>
    /// Cleared by MoveTo so the next SetTarget call is skipped once and re-arms it.
    /// </summary>
    private static bool _canSetTarget = true;
    private float _firstClickTime = -100;
    /// <summary>
    /// Lowest allowed pitch, recomputed each frame in UpdatePosition.
    /// </summary>
    private float yMinLimit = -CONST.CAMERA_Y_MAX;
    
    private TOUCH_STATE touchState;
    private Vector2 startMousePosition;
    
    private BombClass _pickedBomb;

    public virtual void Awake()
    {
		_camera = this;
        _level = (LevelGame)GameObject.FindObjectOfType(typeof(LevelGame));
    }
    
    /// <summary>
    /// The statics outlive this object, so they are reset here for the next camera.
    /// </summary>
    public virtual void OnDestroy()
    {
        _camera = null;
        _level = null;
        _canSetTarget = true;
        _shakeTime = 0;
    }
    
	public virtual void Start()
    {
	    ResetFingers();
	}
    
    /// <summary>
    /// While the menu blocks camera updates, the touch state is forced to DEFAULT so no drag
    /// continues afterwards.
    /// </summary>
    public static void UpdateCam()
    {
        if (_camera == null || !_camera.camera.enabled)
            return;
        
        if (GameMenu.CanCameraUpdate())
            _camera.UpdateCameraPosition();
        else
            _camera.touchState = TOUCH_STATE.DEFAULT;
    }
    
    /// <summary>
    /// A null target stores Vector3.zero, which UpdatePosition treats as the default centre.
    /// </summary>
    public static void SetTarget(Transform target)
    {
        if (!_canSetTarget)
        {
            _canSetTarget = true;
            return;
        }
        
        if (target != null && _camera != null)
            _camera._target = target.position;
        else if (_camera != null)
            _camera._target = Vector3.zero;
    }
    
    public static void MoveTo(Vector3 target, Vector3 position)
    {
        if (CONST.DISABLE_TUTORIAL)
            return;
        
        if (_camera != null)
        {
            // Wraps x into [-180, 180) and shifts the goal yaw by 360 so it lies within 180
            // degrees, letting the blend take the short way: x = 170 and goal -170 differ by 340,
            // so the goal becomes 190 and the turn is 20 degrees.
            _camera.x = Mathf.Repeat(_camera.x + 180, 360) - 180;
            
            if (_camera.x - position.x > 180)
                position.x += 360;
            if (_camera.x - position.x < -180)
                position.x -= 360;
            
            _camera._target = target;
            _camera._position = position;
            _canSetTarget = false;
        }
    }
    
    public static void MoveToStartPosition()
    {
        if (_camera != null)
            MoveTo(Vector3.zero, _camera._startPosition);
    }
    
    /// <summary>
    /// Without a start position it uses a default: yaw 0 and a pitch midway between yMinLimit and
    /// CAMERA_Y_MAX, which is 0 while yMinLimit still holds its initial -60.
    /// </summary>
    public static void Reset(CameraStartPosition cameraStartPosition)
    {
        if (_camera == null)
            return;
        
        if (cameraStartPosition == null)
            cameraStartPosition = new CameraStartPosition(0, (CONST.CAMERA_Y_MAX + _camera.yMinLimit) * 0.5f, 5, 0);
        
        _camera._startPosition = new Vector3(cameraStartPosition.x, cameraStartPosition.y, cameraStartPosition.distance);
        _camera.x = cameraStartPosition.x;
        _camera.y = cameraStartPosition.y;
        _camera.distance = cameraStartPosition.distance;
        _camera._currentTarget = new Vector3(0, cameraStartPosition.height, 0);
        
        // Turns back on a camera switched off by Deactivate.
        _camera.camera.enabled = true;
    }
    
    public static void Reset()
    {
        if (_camera == null)
            return;
        Reset(new CameraStartPosition(0, (CONST.CAMERA_Y_MAX + _camera.yMinLimit) * 0.5f, 5, 0));
    }
    
    /// <summary>
    /// Unlike Reset, places the transform at once instead of waiting for the next update.
    /// </summary>
    public static void SetStartPosition(CameraStartPosition cameraStartPosition)
    {
        Reset (cameraStartPosition);
        if (_camera != null)
            _camera.SetPosition();
    }

    public static void Deactivate()
    {
        if (_camera != null)
            _camera.camera.enabled = false;
    }
    
    protected virtual float GetMaxHeight()
    {
        return HeightPlaneClass.GetValue();
    }
    
    protected virtual void SetPosition()
    {
        // Position is -distance along the rotated forward axis, so positive pitch lifts the camera
        // above the target.
        transform.rotation = Quaternion.Euler(new Vector3(y, x, 0));
        transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -distance);
        transform.position += _currentTarget;
        
        if (_shakeTime > 0)
        {
            _shakeTime -= Time.deltaTime;
    
            // Random.value is in [0, 1], so the offset only moves along +up and +right, and it
            // shrinks as the shake time runs out.
            transform.position+=(Random.value*transform.up + Random.value*transform.right)*_shakeTime*0.5f;
        }
    }
    
    public static void Shake()
    {
        // Max means a shake can lengthen a running one but never shorten it.
        _shakeTime = Mathf.Max(0.3f, _shakeTime);
    }
    
    public static void BigShake()
    {
        _shakeTime = Mathf.Max(1, _shakeTime);
    }
    
    protected virtual void UpdatePosition()
    {
        // Camera height is target.y + distance*sin(pitch), so this is the lowest pitch that keeps
        // it at or above CAMERA_MIN_HEIGHT: target.y = 1.3 and distance = 2 give asin(0.5) = 30,
        // so -30 degrees.
        yMinLimit = - Mathf.Asin(Mathf.Max(_currentTarget.y - CONST.CAMERA_MIN_HEIGHT, 0)/distance)*Mathf.Rad2Deg;
        yMinLimit = Mathf.Max(yMinLimit, -CONST.CAMERA_Y_MAX);
        
        // Only one 360-degree wrap per frame.
        if (x < -360)
            x += 360;
        if (x > 360)
            x -= 360;
        
        if (y < yMinLimit)
            y = yMinLimit;
        else if (y > CONST.CAMERA_Y_MAX)
            y = CONST.CAMERA_Y_MAX;
        
        // Frame-rate independent easing: speed = 0.2^deltaTime, so 20% of the gap remains after
        // one second whatever the frame rate; at 60 fps speed is about 0.9735.
        float speed = Mathf.Pow(CONST.CAMERA_SWITCH_TARGET_SPEED, Time.deltaTime);

        if (_target != Vector3.zero)
            _currentTarget = speed*_currentTarget + (1f-speed)*_target;
        else
            _currentTarget = speed*_currentTarget + (1f-speed)*(new Vector3(0, Mathf.Max(GetMaxHeight()/2, 0.5f), 0));
        
        
        if (_position != Vector3.zero)
        {
            y = speed*y + (1f-speed)*_position.y;
            x = speed*x + (1f-speed)*_position.x;
            distance = speed*distance + (1f-speed)*_position.z;
        }
        
        SetPosition();
    }
    
    /// <summary>
    /// A click over the current beam moves or removes its bomb and then finalises it, and the level
    /// then waits for a double click unless the menu is waiting.
    /// </summary>
    protected virtual void Click(Ray ray)
    {
        if (_level != null && _level.IsCurentBeamUnder(ray, true))
        {
            _level.MoveRemoveBomb(ray, true);
            _level.NeedRemoveBomb();
        }
        if (_level != null && !GameMenu.IsWaiting())
            _level.WaitForDoubleClick();
        
        touchState = TOUCH_STATE.DEFAULT;
    }
    
    private void RotateCamera(Vector2 deltaPosition)
    {
        // Converts pixels to degrees: a drag across the full screen width turns 360 degrees.
        deltaPosition *= 360f/Screen.width;
        
        if (touchState == TOUCH_STATE.WAIT_FOR_ROTATE_CAMERA)
        {
            x += deltaPosition.x;
            y -= deltaPosition.y;
        }
    }
    
    private void ZoomCamera(float deltaPosition)
    {
        // Any real zoom drops a pending MoveTo goal so the blend doesn't pull distance back.
        if (deltaPosition != 0)
            _position = Vector3.zero;
        
        distance = Mathf.Clamp(distance - deltaPosition, CONST.CAMERA_DISTANCE_MIN, CONST.CAMERA_DISTANCE_MAX);
    }

    private void ResetFingers()
    {
        touchState = TOUCH_STATE.WAIT_FOR_FIRST_FINGER;
    }
    
    protected virtual void UpdateCameraPosition()
    {
        if (!GameMenu.CanCameraUpdate())
            touchState = TOUCH_STATE.DEFAULT;
        
        UpdateCameraPositionStandalone();
        
        // A positive delta shortens distance, so during an aerobomb the camera closes in at 2
        // units per second until CAMERA_DISTANCE_MIN.
        if (LevelGame.IsAeroBomb())
            ZoomCamera(Time.deltaTime*2f);
        
        UpdatePosition();
    }
    
    public virtual void OnGUI()
    {
        if (!LevelGame.IsAeroBomb() && Event.current.type == EventType.ScrollWheel)
        {
            // Wheel up (delta.y <= 0) moves 0.5 closer and wheel down 0.5 farther; the wheel is
            // ignored during an aerobomb.
            ZoomCamera(Event.current.delta.y <= 0 ? 0.5f : -0.5f);
        }
    }
    
    private void UpdateCameraPositionStandalone()
    {
        // Cleared only on the press frame that starts over a beam, so only that frame's
        // MoveRemoveBomb call skips the bomb check.
        bool needCheckBomb = true;
        
        Vector2 mousePosition = Input.mousePosition;
        Ray ray = new Ray();
        
        if (Camera.main != null)
            ray = Camera.main.ScreenPointToRay(mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            _position = Vector3.zero;
            startMousePosition = mousePosition;
            
            if (_level != null && _level.IsCurentBeamUnder(ray, false))
            {
                needCheckBomb = false;
                touchState = TOUCH_STATE.WAIT_FOR_MOVE_REMOVE_BOMB;
            }
            else
                touchState = TOUCH_STATE.WAIT_FOR_SECOND_FINGER;
        }
        
        if (touchState == TOUCH_STATE.WAIT_FOR_SECOND_FINGER)
        {
            // Movement past 1.5% of screen width becomes a rotation (about 29 px at 1920 wide);
            // releasing before that counts as a click.
            if ((mousePosition - startMousePosition).magnitude > CONST.CAMERA_ROTATION_DISTANCE_K*Screen.width)
                touchState = TOUCH_STATE.WAIT_FOR_ROTATE_CAMERA;
            else if (Input.GetMouseButtonUp(0))
            {
                Click(ray);
                ResetFingers();
            }
        }
        
        if (touchState == TOUCH_STATE.WAIT_FOR_ROTATE_CAMERA)
        {
            // startMousePosition is moved each frame, so the delta is per frame and not from the
            // original press.
            Vector2 deltaPosition = mousePosition - startMousePosition;
            startMousePosition = mousePosition;
            
            // After ResetFingers the state no longer matches in RotateCamera, so the release
            // frame's delta is not applied.
            if (Input.GetMouseButtonUp(0))
                ResetFingers();
            
            RotateCamera(deltaPosition);
        }
        
        // MoveRemoveBomb runs every frame of the drag, and the release tells the level to finish
        // with NeedRemoveBomb.
        if (touchState == TOUCH_STATE.WAIT_FOR_MOVE_REMOVE_BOMB)
        {
            _level.MoveRemoveBomb(ray, needCheckBomb);
            
            if (Input.GetMouseButtonUp(0))
            {
                _level.NeedRemoveBomb();
                ResetFingers();
            }
        }
    }
    
    public static bool CanClickMenuItem()
    {
        // True only when no press is in progress.
        return (_camera.touchState == TOUCH_STATE.WAIT_FOR_FIRST_FINGER || _camera.touchState == TOUCH_STATE.DEFAULT);
    }
}
