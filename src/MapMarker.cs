using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks its object on the map until OnDie takes it off.
/// </summary>
public class MapMarker : MonoBehaviour
{
    public static List<MapMarker> markers = new List<MapMarker>();

    void Awake()
    {
        markers.Add(this);
    }

    public void OnDie()
    {
        markers.Remove(this);
    }

    void OnDestroy()
    {
        markers.Remove(this);
    }
}
