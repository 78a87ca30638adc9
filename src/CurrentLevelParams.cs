using System.Collections.Generic;

/// <summary>
/// The routes of the draw-lines level being played.
/// </summary>
[System.Serializable]
public class CurrentLevelParams
{
    public List<DotParams> list_dotswithWay = new List<DotParams>();
}
