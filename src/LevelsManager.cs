using UnityEngine;

/// <summary>
/// The draw-lines levels of a mission.
/// </summary>
public class LevelsManager : MonoBehaviour
{
}
