using UnityEngine;

public partial class LevelSelect {
	
	/// <summary>
	/// Shows the levels of the centred location; LEVEL_n is level location*20 + n, less 5 on the
	/// last location, and a level is locked until the one before it has stars.
	/// </summary>
	private void SelectLevel(){
		bool lastLocation = GetLocation() == PlayerProgressDemolition.LOCATION_COUNT-1;
		locations.SetActiveRecursively(false);
		levels.SetActiveRecursively(true);
		locationText.text = "LEVELS";
		foreach(GameObject go in hideBonus)
			go.SetActiveRecursively(!lastLocation);
		foreach(Transform child in levels.transform){
			string[] nameSplitted = child.name.Split('_');
			if(nameSplitted[0] == "LEVEL" && child.gameObject.active){
				int level = GetLocation()*20 + int.Parse(nameSplitted[1]) - (lastLocation ? 5 : 0);
				bool open = level == GetLocation()*20 || PlayerProgressDemolition.GetStars(level - 1) > 0;
				foreach(Transform childL in child)
					if(childL.name == "button_locked")
						childL.gameObject.active = !open;
			}
		}
	}
}
