using UnityEngine;
using System.Linq;

/// <summary>
/// The story map: marks the next level and opens a passed or the next level when it is tapped.
/// </summary>
public class mapSceneController : MonoBehaviour
{
    // The map's start section, kept across scenes; the runner and the menu show or move it.
    public static GameObject sectionStartLuna;
    public static LevelItem currentSelectedLevel;

    void Awake()
    {
        GameObject go = GameObject.Find("sectionStartLuna");
        if (!sectionStartLuna)
        {
            sectionStartLuna = go;
            DontDestroyOnLoad(sectionStartLuna);
        }
        else if (go && go != sectionStartLuna)
        {
            Destroy(go);
        }
    }

    void Start()
    {
        LevelItem next = FindObjectsOfType<LevelItem>().OrderBy(l => l.levelNumber).FirstOrDefault(l => !l.isLevelPassed);
        if (next)
        {
            next.SetThisNextLevel();
        }
        ManagerGoogle.LogAnalytics("Map");
    }

    void Update()
    {
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            LevelItem level = hit.collider.GetComponent<LevelItem>();
            if (level && (level.isLevelPassed || level.isLevelNext))
            {
                level.LoadLevel();
            }
        }
    }
}
