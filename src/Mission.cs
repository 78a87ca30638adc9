using UnityEngine;

/// <summary>
/// The draw-lines mission to play: the size of its grid.
/// </summary>
public class Mission : MonoBehaviour
{
    public static Mission wantedMission;
    public string missionTitle;
    public int rowsNumber;
    public int colsNumber;
    public LevelsManager levelsManagerComponent;
}
