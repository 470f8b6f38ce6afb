using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	
	private static MainMenu _this;
	private bool _startPressed;
	
	public void Awake(){
		_this = this;
	}
	
	public void Update(){
		// A click is a press and a release on START; it hides the menu and opens the locations.
		if(Input.GetMouseButtonDown(0))
			_startPressed = IsStartUnder();
		else if(Input.GetMouseButtonUp(0) && _startPressed && IsStartUnder()){
			gameObject.SetActiveRecursively(false);
			LevelSelect.SelectLocation();
		}
	}
	
	private bool IsStartUnder(){
		RaycastHit hit = new RaycastHit();
		return Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 100) && hit.transform.name == "START";
	}
	
	public static void FromLaptop(){
		_this.gameObject.SetActiveRecursively(true);
		HelpAnim.SetCanShow(true);
	}
}
