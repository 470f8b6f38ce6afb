using UnityEngine;

[System.Serializable]
public class BombParameter
{
    public float force;
    public float radius;
    public float time;
    
    public BombParameter(float force, float radius, float time)
    {
        this.force = force;
        this.radius = radius;
        this.time = time;
    }
}
