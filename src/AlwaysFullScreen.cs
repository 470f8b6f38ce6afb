using UnityEngine;

public class AlwaysFullScreen
{
	public static void OpenURL(string url){
		Application.OpenURL(url);
	}
}
