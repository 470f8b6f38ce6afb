/*
 * Runs a repeating hint: the children stay hidden for CONST.helpHideTime seconds, then show while
 * the listed materials fade in and out over CONST.helpShowTime, then hide again. Other code
 * restarts the cycle through SetCanShow and Reset, which use the last awakened instance.
 */
using UnityEngine;

[System.Serializable]
public class HelpAnim : MonoBehaviour {

	public Material[] materialsToAnim;
	public TextMesh[] textMeshes;
	private float _time;
	private bool _active = true;
	private static HelpAnim _this;
	private static string[] russianText = new string[]{"ЗВУК", "МУЗЫКА", "КУБКИ", "ИМЯ", "ОЧКИ", "НАЧАТЬ", "ПРОДОЛЖИТЬ", "ВЫХОД"};//for text objects
	
	private void SetChildrenActivity(bool value){
		if(_active == value) return;
		foreach(Transform t in transform)
			t.gameObject.active = value;
		_active = value;
	}
	
	public void Awake () {
		_this = this;
		SetChildrenActivity(false);						
		foreach(Material m in materialsToAnim){
			Color c = m.color;
			c.a = 0;
			m.color = c;
		}
	}
	
	public void Start(){
		for(int i=0;i<russianText.Length;i++){
			if(i>=textMeshes.Length)
				return;
			// The Russian font material is taken from materialsToAnim[2], so at least three
			// materials must be assigned.
			if(textMeshes[i]) Localization.SetTextMesh(textMeshes[i],materialsToAnim[2],russianText[i]);
		}
	}
	
	public void OnActive(){
		_time = 0;
		SetChildrenActivity(false);				
	}
	
	public void Update () {
		_time += Time.deltaTime;		
		if(_time > CONST.helpHideTime + CONST.helpShowTime){
			SetChildrenActivity(false);						
			// Starting below zero makes the next hidden wait last helpAfterShowTime plus
			// helpHideTime.
			_time = - CONST.helpAfterShowTime;
			CONST.helpHideTime = 3;
		}
		else if(_time > CONST.helpHideTime){
			SetChildrenActivity(true);						
			foreach(Material m in materialsToAnim){
				Color c = m.color;
				// Half a sine wave scaled by 1.3 and capped at 1: a quarter of the way through,
				// sin(π/4)·1.3 ≈ 0.92 gives alpha ≈ 0.64, and near the midpoint the cap holds it
				// at 0.7.
				c.a = 0.7f * Mathf.Min(Mathf.Sin((_time - CONST.helpHideTime) / CONST.helpShowTime * Mathf.PI) * 1.3f,1);
				m.color = c;
			}
		}
	}
	
	public static void SetCanShow(bool value){
		if(value){
			_this.gameObject.active = true;			
			// Forcing _active true makes sure SetChildrenActivity does not skip the hide.
			_this._active = true;
			_this.SetChildrenActivity(false);							
			_this._time = 0;
		}
		else
			_this.gameObject.SetActiveRecursively(false);			
	}
	
	public static void Reset(){
		_this._time = 0 ;
		_this.SetChildrenActivity(false);
	}
}
