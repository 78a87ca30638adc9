/*
 * Represents one level node on the map. It reads its number and passed state, styles its marker,
 * and, when chosen, sets up the static state that the target minigame reads before fading to that
 * game's scene. Awake takes the number from the object name and the passed flag from PlayerPrefs,
 * then finds its child objects by name. LoadLevel branches on currentLevelType to prepare the
 * runner, match-three or line-drawing game, and records itself as
 * mapSceneController.currentSelectedLevel. SetThisNextLevel highlights the next playable level in
 * blue.
 */
using System;
using RuleSystem.Examples;
using UnityEngine;

public class LevelItem : MonoBehaviour {

    public bool isLevelPassed = false;
    public bool isLevelNext = false;

    [HideInInspector]
    public int levelNumber;

    public LevelType currentLevelType;
    string currentStringLevel = "";

    GameObject goImagePassed;
    SpriteRenderer spriteImgPoint;
    TextMesh textLevel;

    /// <summary>
    /// Grid side length for the line-drawing game; it also selects the mission prefab in LoadLevel.
    /// </summary>
    [Range(3, 6)]
    public int DrawLinesRaws;
    public int DrawLinesLevel;

    public string MatchLevelName;
    public int runnerTargetPoints;
    void Awake()
    {
        // The object must be named like "Level (12)": removing the prefix and ")" leaves "12",
        // which int.Parse turns into 12. Any other name makes int.Parse throw.
        currentStringLevel = this.gameObject.name.Replace("Level (", string.Empty).Replace(")", string.Empty);
        levelNumber = int.Parse(currentStringLevel);
        // A nonzero key such as "Level_12" marks the level as passed; a missing key reads as 0, so
        // the level counts as not passed.
        isLevelPassed = PlayerPrefs.GetInt("Level_" + currentStringLevel) == 0 ? false : true;

        // Passing true includes inactive children, so ImagePassed is found even while disabled.
        foreach (Transform item in GetComponentsInChildren<Transform>(true))
        {
            if (item.name == "ImagePassed")
            {
                goImagePassed = item.gameObject;
            }
            else if (item.name == "TextLevel")
            {
                textLevel = item.GetComponent<TextMesh>();
                textLevel.text = currentStringLevel;
            }
            else if (item.name == "ImgPoint")
            {
                spriteImgPoint = item.GetComponent<SpriteRenderer>();
            }
        }

        // Draws the number one sorting step above the point sprite; this needs both the TextLevel
        // and ImgPoint children to exist.
        textLevel.GetComponent<Renderer>().sortingOrder = spriteImgPoint.sortingOrder + 1;
        if (!isLevelPassed)
        {
            goImagePassed.SetActive(false);
            spriteImgPoint.color = Color.grey;
        }
    }

    public void SetThisNextLevel()
    {
        isLevelNext = true;
        spriteImgPoint.color = Color.blue;
    }

    public void LoadLevel()
    {
        switch (currentLevelType)
        {
            case LevelType.runner:
                Controller.isStoryMode = true;
                if (mapSceneController.sectionStartLuna)
                {
                    // Moves the shared start section far out of view for the runner; the other
                    // game types put it back at the origin.
                    mapSceneController.sectionStartLuna.transform.position = new Vector3(0, -2000, 0);
                }
                StartCoroutine(StaticParams.AutoFade("Game_Runner", false));
                break;
            case LevelType.matchThree:
                WorldData.world = 0; //set standart
                SelectMapTouch.world = 1;
                MapLoader.Mode = 1;
                MapLoader.score = 0;
                // Only the map of the new level object is kept as the match-three player, and its
                // Name is then set from MatchLevelName.
                MapLoader.MapPlayer = new level
                {
                    map = new Player(),
                    lvshow = 1,
                }.map;

                MapLoader.Mode = 1;
                MapLoader.MapPlayer.Name = MatchLevelName;
                if (mapSceneController.sectionStartLuna)
                {
                    mapSceneController.sectionStartLuna.transform.position = Vector3.zero;
                }
                StartCoroutine(StaticParams.AutoFade("Game_match", false));
                
                break;
            case LevelType.DrawLines:
                TableLevel.wantedLevel = new TableLevel();
                TableLevel.wantedLevel.ID = DrawLinesLevel;

                GameObject go = new GameObject();
                go.AddComponent<Mission>();
                go.AddComponent<LevelsManager>();
                Mission.wantedMission = go.GetComponent<Mission>();
                Mission.wantedMission.colsNumber = DrawLinesRaws;
                Debug.Log("Mission.wantedMission.colsNumber " + Mission.wantedMission.colsNumber);
                Mission.wantedMission.missionTitle = DrawLinesRaws + "x" + DrawLinesRaws;
                Mission.wantedMission.rowsNumber = DrawLinesRaws;
                Mission.wantedMission.colsNumber = DrawLinesRaws;
                // The prefab number is the grid size minus two, so the allowed range 3 to 6 maps
                // to Mission-1 through Mission-4; a 4x4 grid loads Mission-2.
                Mission.wantedMission.levelsManagerComponent = Resources.Load<LevelsManager>("PrefabsMissions/Mission-" + (DrawLinesRaws - 2).ToString());

                if (mapSceneController.sectionStartLuna)
                {
                    mapSceneController.sectionStartLuna.transform.position = Vector3.zero;
                }
                StartCoroutine(StaticParams.AutoFade("Game_DL", false));
                break;

            default:
                break;
        }

        // Recorded for every type, including the default case that loads no scene.
        mapSceneController.currentSelectedLevel = this;

        Debug.Log(levelNumber);
    }

    void Start()
    {

    }
}
