using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One route: its colour, the dot IDs it visits in order, and whether it has been walked.
/// </summary>
[System.Serializable]
public class DotParams
{
    public Color32 lineColor32;
    public List<int> list_dotWay = new List<int>();
    public bool visited;
}
