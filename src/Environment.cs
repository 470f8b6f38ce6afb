/*
 * Keeps a snapshot of the global RenderSettings (fog, ambient light, halo, flare and skybox) in
 * serialized fields. Save copies the current settings into them, and Load writes them back. Awake
 * calls Load, so the stored values replace the scene's render settings as soon as this component
 * starts.
 */
using UnityEngine;

[System.Serializable]
public class Environment : MonoBehaviour
{
    public bool fog = false;
    public FogMode fogMode;
    public Color fogColor;
    public float fogDensity = 0;
    public float fogStartDistance = 0;
    public float fogEndDistance = 0;
    public Color ambientLight;
    public float haloStrength = 0;
    public float flareStrength = 0;
    public Material skybox;
    
    public virtual void Save()
    {
        fog = RenderSettings.fog;
        fogMode = RenderSettings.fogMode;
        fogColor = RenderSettings.fogColor;
        fogDensity = RenderSettings.fogDensity;
        fogStartDistance = RenderSettings.fogStartDistance;
        fogEndDistance = RenderSettings.fogEndDistance;
        ambientLight = RenderSettings.ambientLight;
        haloStrength = RenderSettings.haloStrength;
        flareStrength = RenderSettings.flareStrength;
        skybox = RenderSettings.skybox;
    }
    
    public virtual void Load()
    {
        RenderSettings.fog = fog;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.haloStrength = haloStrength;
        RenderSettings.flareStrength = flareStrength;
        RenderSettings.skybox = skybox;
    }
    
    public virtual void Awake()
    {
        Load ();
    }
}
