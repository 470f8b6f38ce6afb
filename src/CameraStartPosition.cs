using UnityEngine;

[System.Serializable]
public class CameraStartPosition
{
    public float x;
    public float y;
    public float distance;
    public float height;
    
    public CameraStartPosition(float x, float y, float distance, float height)
    {
        this.x = x;
        this.y = y;
        this.distance = distance;
        this.height = height;
    }
}
