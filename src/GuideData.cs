 /*
  * Holds one guide step's prompt text, finger positions and animation settings.
  */
 using UnityEngine;
 using UnityEngine.UI;

public class GuideData
{
    public bool isForce;
    public string text;
    public Vector2 worldPos;
    public Vector2 fingerEndWorldPos;
    public int fingerDirection;
    public int distance;
    public float speed;
}
