/*
 * Chooses English or Russian once from the device language code and keeps a single instance across
 * scene loads. When Russian is active, it swaps textures on the listed materials and rewrites text
 * meshes with a Russian font. The static SetTextMesh overloads always set the English text given,
 * then replace it only when Russian is active. They use the stored instance, so its Awake must run
 * first.
 */
using UnityEngine;

public enum LOCALIZATION {
	DEFAULT,
	ENGLISH,
	RUSSIAN
}

[System.Serializable]
public class MaterialToLocalizate{
	public Material	material;
	public Texture	rusTexture;
	public Texture	engTexture;
}

[System.Serializable]
public class Localization : MonoBehaviour {
	public Font	rusFont;
	public Material	rusFontMat;
	
	public MaterialToLocalizate[]	materials;
	
	private static Localization _this;
	private static LOCALIZATION
		current = LOCALIZATION.DEFAULT;
	
	public void Awake() {
		// A second copy, such as one created when a scene with this object reloads, destroys
		// itself so the first instance keeps serving the static calls.
		if(!_this)
			_this = this;
		else{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		
		current = LOCALIZATION.ENGLISH;
		string s = SocialIntegrationBinding.GetDeviceLanguage();
		// The codes "ru", "ua" and "by" all select Russian; any other code, including an empty
		// one, stays English.
		if(s == "ru") current = LOCALIZATION.RUSSIAN;
		else if(s == "ua") current = LOCALIZATION.RUSSIAN;
		else if(s == "by") current = LOCALIZATION.RUSSIAN;
		
		// Every material entry needs a non-null material, or this loop stops at the missing one.
		foreach(MaterialToLocalizate mtl in materials)
			mtl.material.mainTexture = IsRussian() ? mtl.rusTexture : mtl.engTexture;
	}
	
	public static bool IsRussian(){
		return current == LOCALIZATION.RUSSIAN;
	}
	
	/// <summary>
	/// English text goes in first so it remains whenever Russian is not active.
	/// </summary>
	public static void SetTextMesh(TextMesh tm, string engText, string rusText){
		tm.text = engText;
		SetTextMesh(tm, rusText);	
	}
	
	public static void SetTextMesh(TextMesh tm, string rusText){
		if(current == LOCALIZATION.RUSSIAN){
			tm.font = _this.rusFont;
			tm.renderer.material = _this.rusFontMat;
			tm.text = rusText;
		}
	}
	
	public static void SetTextMesh(TextMesh tm, Material fontMaterial, string engText, string rusText){
		tm.text = engText;
		SetTextMesh(tm, fontMaterial, rusText);	
	}
	
	public static void SetTextMesh(TextMesh tm, Material fontMaterial, string rusText){
		if(current == LOCALIZATION.RUSSIAN){
			tm.font = _this.rusFont;
			// Unlike the two-argument overload, the caller chooses the material here instead of
			// rusFontMat.
			tm.renderer.material = fontMaterial;
			tm.text = rusText;
		}
	}
	
	public static void SetTextMesh(TextMesh tm, Color fontColor, string engText, string rusText){
		tm.text = engText;
		SetTextMesh(tm, fontColor, rusText);	
	}
	
	public static void SetTextMesh(TextMesh tm, Color fontColor, string rusText){
		if(current == LOCALIZATION.RUSSIAN){
			tm.font = _this.rusFont;
			tm.renderer.material = _this.rusFontMat;
			// The colour is set on the renderer's material after rusFontMat is assigned, so it
			// applies to that material.
			tm.renderer.material.color = fontColor;
			tm.text = rusText;
		}
	}
}
