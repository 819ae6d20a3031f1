/*
 * Holds one prefab's id, name, position, rotation and scale values.
 */
using UnityEngine;

public class BubbleConfigStruct
{
    public int id;
    public string prefabName;
    public Vector3 pos;
    public Vector3 rotate;
    public Vector3 scale;
}
