using UnityEngine;

public class PlayerProgressDemolition
{
	// Five locations of 20 levels and a last, bonus, location of 10 (CONST.environmentID).
	public static int LOCATION_COUNT = 6;
	private static string _starsKey = "am_d3d_stars_";
	
	public static int GetStars(int level){
		return PlayerPrefs.GetInt(_starsKey + level, 0);
	}
	
	public static int GetPassCount(int location){
		return Count(location, true);
	}
	
	public static int GetLocationStarCount(int location){
		return Count(location, false);
	}
	
	// A location's levels run from location*20 to the end of its 20, or of all levels.
	private static int Count(int location, bool passedLevels){
		int count = 0;
		for(int level = location*20; level < Mathf.Min(location*20 + 20, CONST.environmentID.Length); level++)
			count += passedLevels ? (GetStars(level) > 0 ? 1 : 0) : GetStars(level);
		return count;
	}
	
	public static void RateApp(){
		AlwaysFullScreen.OpenURL(CONST.link1);
	}
	
	public static void GiftApp(){
		AlwaysFullScreen.OpenURL(CONST.link2);
	}
}
