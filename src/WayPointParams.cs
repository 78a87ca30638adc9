using UnityEngine;

/// <summary>
/// A dot of the grid: its row and column, its ID, where it stands and its marker.
/// </summary>
[System.Serializable]
public class WayPointParams
{
    public int i;
    public int j;
    public int dotID;
    public Vector3 position;
    public MeshRenderer ballPoint;
}
