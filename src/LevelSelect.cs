/*
 * Drives the location and level picker. The position in the "select_location" animation clip is
 * the carousel position, one second per location. Update runs a mouse state machine: a press that
 * moves far enough becomes a slide that snaps to a whole location, and a short press becomes a
 * Click. Click raycasts to find the tapped object and acts on its name. Selected location and
 * level go through static accessors that cache PlayerPrefs values, so other scenes can read them
 * through the last awakened instance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class LevelSelect : MonoBehaviour {
	
	private int _maxLoc;
	public TextMesh locationText;
	public GameObject locations;
	public GameObject levels;
	public GameObject[] hideBonus;
	public GameObject[] locationLock;
	public GameObject fbLike;
	private Animation locAnim;
	public GameObject loding;
	public GameObject[] hideWhenLoding;
	public GameObject _web;
	public GameObject _ok;
	public GameObject _buy;
	private static LevelSelect _this;
	//Input varibles	
	private int _fingerID;
	private Vector2 _startTouchPosition;
	private LS_TOUCH_STATE _state;
	//Advertisment Stuff
	private static bool _like;
	public Material WebMat;
	private int rightSide;
	
	public LevelSelect(){
		_maxLoc = PlayerProgressDemolition.LOCATION_COUNT + 1;
	}
	
	/// <summary>
	/// -1 marks "not yet read"; GetLocation loads the stored value on first use, and GetLevel does
	/// the same for _level.
	/// </summary>
	private static int 	_location = -1;
	private static string _locKey = "am_d3d_location";
	
	private static int _level = -1;
	private static string _levKey = "am_d3d_level";
	
	private static string _likeKey = "am_d3d_like";
	
	public static void SetLocation(int value){
		_location = value;
		PlayerPrefs.SetInt(_locKey,_location);
	}
	
	public static int GetLocation(){
		if(_location < 0)
			_location = PlayerPrefs.GetInt(_locKey,0);
		return _location;
	}
	
	public static void SetLevel(int value){
		_level = value;
		PlayerPrefs.SetInt(_levKey,_level);
	}
		
	public static int GetLevel(){
		if(_level < 0)
			_level = PlayerPrefs.GetInt(_levKey,0);
		return _level;
	}
	
	public static void SetLike(bool value){
		_like = value;
		PlayerPrefs.SetInt(_likeKey,_like ? 1 : 0);
	}
	
	public static bool GetLike(){
		_like = PlayerPrefs.GetInt(_likeKey,_like ? 1 : 0)!=0;
		_like=true;
		return _like;
	}
	
	public void Awake () {
		_maxLoc = PlayerProgressDemolition.LOCATION_COUNT - 1;
		UnityScript.Lang.Array arrayToDelete = new UnityScript.Lang.Array();		
		// Children are gathered first and destroyed afterwards so the transform list is not
		// changed during iteration. For example, with LOCATION_COUNT 5, _maxLoc is 4 and
		// LOCATION_5 and higher are removed.
		foreach(Transform child in locations.transform){
			string[] nameSplitted = child.name.Split('_');
			if(nameSplitted[0] == "LOCATION"){
				if(int.Parse(nameSplitted[1])>_maxLoc){
					arrayToDelete.Add(child);
				}
			}
		}
		foreach(Transform child in arrayToDelete){
			Destroy(child.gameObject);
		}
		_this = this;
		locAnim = locations.animation;
		Reset();		
		gameObject.SetActiveRecursively(false);
		
		_location = GetLocation();
		
		if(CONST.IS_DEMO){
			foreach(GameObject go in locationLock){
				go.transform.localScale = new Vector3(6,6,6);
				go.renderer.material = WebMat;
			}
			SetLike(true);
		}
		
		if(GetLike())
			fbLike.layer = 31;
		_web.SetActiveRecursively(false);
		// On short screens the web, ok and buy buttons are scaled to half size; a 128-pixel inset
		// becomes 64.
		if(Screen.height < 400){
			Rect webInset = _web.guiTexture.pixelInset;
			webInset.x*=0.5f;
			webInset.y*=0.5f;
			webInset.width*=0.5f;
			webInset.height*=0.5f;
			_web.guiTexture.pixelInset = webInset;
			Rect okInset = _ok.guiTexture.pixelInset;
			okInset.x*=0.5f;
			okInset.y*=0.5f;
			okInset.width*=0.5f;
			okInset.height*=0.5f;
			_ok.guiTexture.pixelInset = okInset;
			Rect buyInset = _buy.guiTexture.pixelInset;
			buyInset.x*=0.5f;
			buyInset.y*=0.5f;
			buyInset.width*=0.5f;
			buyInset.height*=0.5f;
			_buy.guiTexture.pixelInset = buyInset;
		}
		Destroy(_buy);	
		Rect okRect = _ok.guiTexture.pixelInset;
		// Centres the ok button horizontally on its anchor; a width of 64 gives x = -32.
		okRect.x = -0.5f*okRect.width;
		_ok.guiTexture.pixelInset = okRect;
	}
	
	public void Start(){
		Localization.SetTextMesh(loding.GetComponent(typeof(TextMesh)) as TextMesh,"ЗАГРУЗКА...");
	}
	
	public static void SelectLocation(){
		_this.gameObject.SetActiveRecursively(true);
		_this.loding.active = false;
		_this.levels.SetActiveRecursively(false);
		// With speed 0 the clip is frozen at the saved location index, so location 2 shows the
		// frame at 2 seconds.
		_this.locAnim["select_location"].time = GetLocation();
		_this.locAnim["select_location"].speed = 0;
		_this.locAnim.Play("select_location");
		_this.locationText.text = "LOCATIONS";
		if(CONST.IS_DEMO){
			for(int i =0;i<PlayerProgressDemolition.LOCATION_COUNT-2;i++){
				_this.locationLock[i].active = true;
			}	
		}
		else{
			for(int i =0;i<PlayerProgressDemolition.LOCATION_COUNT-2;i++){
				_this.locationLock[i].active = false;
			}
					_this.locationLock[PlayerProgressDemolition.LOCATION_COUNT-2].active = false;
		}
		
		foreach(Transform child in _this.locations.transform){
			string[] nameSplitted = child.name.Split('_');
			if(nameSplitted[0] == "LOCATION"){
				int pos = int.Parse(nameSplitted[1]);
				foreach(Transform childL in child){
					TextMesh tm = null;
					switch(childL.name){
						case "levels":
    						tm = childL.GetComponent(typeof(TextMesh)) as TextMesh;
    						// The "00" format pads to two digits, so 7 prints as "07".
    						tm.text = PlayerProgressDemolition.GetPassCount(pos).ToString("00");
							break;
						case "stars":
    						tm = childL.GetComponent(typeof(TextMesh)) as TextMesh;
    						tm.text = PlayerProgressDemolition.GetLocationStarCount(pos).ToString("00");
							break;
					}
				}
			}
		}
		_this._web.SetActiveRecursively(false);
	}
	
	public static void ShowWeb(){
		_this._web.SetActiveRecursively(true);
	}
	
	public static void Back(){
		_this.gameObject.SetActiveRecursively(false);
		MainMenu.FromLaptop();
	}		
	
	public void Reset  (){
		_fingerID = -1;
		_state = LS_TOUCH_STATE.WAIT_FOR_DOWN;
	}
	
	/// <summary>
	/// rightSide remembers the last drag direction for the snap in Sliding(). Pixels become clip
	/// seconds relative to screen height: on a 460-pixel screen a 100-pixel drag to the right moves
	/// time by -0.25, clamped to 0.._maxLoc.
	/// </summary>
	public void Slide(float delta){					
		if(delta > 0)
			rightSide = 1;
		else if(delta < 0)
			rightSide = -1;
		delta *= -1.15f/Screen.height;
		locAnim["select_location"].time = Mathf.Clamp(locAnim["select_location"].time + delta,0,_maxLoc);
	}
	
	public IEnumerator Sliding(){
		float f;
		// The snap goes toward the drag's trailing whole location: at time 2.3 a rightward drag
		// floors to 2, a leftward drag ceils to 3, and with no recorded direction it rounds to 2.
		if(rightSide > 0)
			f = Mathf.Clamp(Mathf.Floor(locAnim["select_location"].time),0,_maxLoc);
		else if(rightSide < 0)
			f = Mathf.Clamp(Mathf.Ceil(locAnim["select_location"].time),0,_maxLoc);
		else			
			f = Mathf.Clamp(Mathf.Round(locAnim["select_location"].time),0,_maxLoc);
		return Sliding((int)f);
	}
	
	public IEnumerator Sliding(int newTime){
		float slideTime = 0.2f;		
		// The speed is chosen so the clip reaches the target in 0.2 s; from 2.3 to 2 it is -1.5.
		// The time is then set exactly and saved, because frame steps rarely land precisely.
		locAnim["select_location"].speed = (newTime - locAnim["select_location"].time)/slideTime;
		yield return new WaitForSeconds(slideTime);
		locAnim["select_location"].speed = 0;
		locAnim["select_location"].time = newTime;
		SetLocation(newTime);
	}
	
	private void Click(Vector2 pos){
		// While the web panel is open, only the ok button reacts, and it closes the panel.
		if(_web.active){
			if(_ok.guiTexture.HitTest(pos))
				_web.SetActiveRecursively(false);
		}
		else{
			RaycastHit hit = new RaycastHit();
			string s = string.Empty;
			if (Physics.Raycast (camera.ScreenPointToRay(pos), out hit ,100)) {
				s = hit.transform.name;
			}
			// If the ray hits nothing, s stays empty, sa[0] is "" and no case matches.
			string[] sa = s.Split('_');
			switch(sa[0]){
				case "LOCATION":
					// Tapping the centred location opens it; tapping another one within range
					// slides to it instead.
					if(int.Parse(sa[1]) == _location){
						if(CONST.IS_DEMO){
							if(_location == 0){								
								SelectLevel();
							}
							else
								_web.SetActiveRecursively(true);
						}																		
						else if(!CONST.UNLOCK_ALL_LEVELS && _location == PlayerProgressDemolition.LOCATION_COUNT-1 && !GetLike()){
							SetLike(true);
							fbLike.layer = 31;
							AlwaysFullScreen.OpenURL(CONST.likeLinkFaceBook);
						}
						else if(_location == PlayerProgressDemolition.LOCATION_COUNT)
							PlayerProgressDemolition.RateApp();
						else if(_location == (PlayerProgressDemolition.LOCATION_COUNT + 1))
							PlayerProgressDemolition.GiftApp();
						else							
							SelectLevel();
					}
					else if(int.Parse(sa[1]) <= _maxLoc)
						StartCoroutine(Sliding(int.Parse(sa[1])));
					break;
				case "LEVEL":
					// A level counts as unlocked when it has no "button_locked" child.
					GameObject go = GameObject.Find(s+"/button_locked");
					if(CONST.UNLOCK_ALL_LEVELS || !go){
						// Twenty levels per location, and five fewer on location LOCATION_COUNT-1:
						// location 2 with LEVEL_7 stores 47.
						SetLevel(GetLocation()*20 + int.Parse(sa[1]) - ((GetLocation() == (PlayerProgressDemolition.LOCATION_COUNT-1)) ? 5 : 0));
						LoadGame();
					}
					else{
						if(CONST.IS_DEMO && int.Parse(sa[1])>= 15)
							_web.SetActiveRecursively(true);
					}					
					break;
				case "BACK":
					if(levels.active)
						SelectLocation();
					else if(locations.active){
						Back();
					}
					break;
			}
		}
	}
	
	public static void LoadGame(){	
		// The picker is reactivated so the loading objects can show, and then the hideWhenLoding
		// objects are hidden before the scene "02_game" loads.
		_this.gameObject.SetActiveRecursively(true);
		foreach(GameObject go in _this.hideWhenLoding)		
			go.SetActiveRecursively(false);		
		Application.LoadLevel("02_game");		
		_this._web.SetActiveRecursively(false);
	}
	
	public void Update () {
		Vector2 pos = Input.mousePosition;					
		if(_state == LS_TOUCH_STATE.WAIT_FOR_DOWN && Input.GetMouseButtonDown(0)){
			locAnim["select_location"].speed = 0;
			locAnim.Play("select_location");
			_fingerID = 0;
			_startTouchPosition = pos;
			_state = LS_TOUCH_STATE.WAIT_FOR_UP;
		}
		if(_state == LS_TOUCH_STATE.WAIT_FOR_UP){
			// A press becomes a slide only after it moves more than
			// CONST.CAMERA_ROTATION_DISTANCE_K of the screen width, and only on the locations
			// view; otherwise releasing counts as a click.
			if((pos - _startTouchPosition).magnitude > CONST.CAMERA_ROTATION_DISTANCE_K * Screen.width){
				if(locations.active)
					_state = LS_TOUCH_STATE.SLIDE;				
			}
			else if(Input.GetMouseButtonUp(0))
				Click(pos);
		}
		if(_state == LS_TOUCH_STATE.SLIDE){
			Slide(pos.x - _startTouchPosition.x);				
			// The start point moves each frame, so Slide gets only that frame's movement.
			_startTouchPosition = pos;
			if(Input.GetMouseButtonUp(0))
				StartCoroutine(Sliding());
		}
		// This runs after the release handling, so Click or the snap fires before the state
		// returns to WAIT_FOR_DOWN.
		if(!Input.GetMouseButton(0))
			Reset();
		// Escape follows the same route as the BACK button: levels view back to locations,
		// locations back to the main menu.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(levels.active)
				SelectLocation();
			else if(locations.active){
				Back();
			}
		}
	}
}
