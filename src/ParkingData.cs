/*
 * Each ScriptableItem is one saved item: prefab name, world position, Euler rotation and scale.
 * ParkingData holds a list of them, which CreateLevelNew fills and CreateInstance spawns from.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ScriptableItem
{
    public string objectName = string.Empty;
    public Vector3 pos = Vector3.zero;
    public Vector3 rot = Vector3.zero;
    public Vector3 scale_ = Vector3.zero;
}

public class ParkingData : ScriptableObject
{
    public List<ScriptableItem> itemList;
}
