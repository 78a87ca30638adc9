/*
 * Lays out a square grid of dot markers, reads a level's colored routes from a text resource, and
 * makes the player run each route in turn while a camera follows. RebuildLevel clears the markers
 * and trails left by the last run, reads the routes through LoadLevel, then builds the grid
 * through BuildGrid. StartWalk then runs Walk as a coroutine, which finds markers by number
 * through GetToPosition. Update and LateUpdate keep a follow point trailing the player and aim the
 * camera at it. Start must run first, since it finds the player, animators, camera and follow
 * point that the other methods use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VillageControllerDL : MonoBehaviour
{
    public bool isDebug;
    public GameObject goZeroObjInGrid;
    public CurrentLevelParams CurrentLevelParams;
    private GameObject player;
    private GameObject effect;
    private GameObject effectOnClick;
    private Animator animPlayer;
    private Animator animCamera;
    private Transform camera;
    private Transform FollowPoint;
    private bool isWalkingNow = false;
    private int colsNumber;
    /// <summary>
    /// Markers of the current grid, in build order; GetToPosition searches it by dotID, and
    /// RebuildLevel destroys each marker's object before clearing the list.
    /// </summary>
    public List<WayPointParams> list_WayPointParams = new List<WayPointParams>();

    /// <summary>
    /// Spacing between neighbouring markers in world units, used on both x and z.
    /// </summary>
    public float distanceBetweenPoints = 7f;
    /// <summary>
    /// Trail objects spawned by Walk, kept so that RebuildLevel can destroy those still alive.
    /// </summary>
    private List<GameObject> listTrailsTrash = new List<GameObject>();
    public static bool walkEnded = false;
    /// <summary>
    /// Scales the run speed in Walk; RebuildLevel resets it to 1, and clicks during a walk raise
    /// it.
    /// </summary>
    private float speedMultiplyer = 1f;

    // Use this for initialization
    void Start()
    {
        effectOnClick = Resources.Load<GameObject>("3D_Firework_01");
        effect = Resources.Load<GameObject>("Effect");
        player = GameObject.FindGameObjectWithTag("Player");
        animPlayer = player.GetComponent<Animator>();
        animCamera = GameObject.Find("CameraVillage").GetComponent<Animator>();
        animCamera.speed = 0.5f;
        camera = GameObject.Find("CameraVillage2").transform;
        FollowPoint = GameObject.Find("FollowPoint").transform;
        // Placing the follow point on the player at the start means the camera begins aimed at the
        // player.
        FollowPoint.position = player.transform.position;
        animPlayer.Play("danceThriller 0");
    }

    // Update is called once per frame
    void Update()
    {
        if (isWalkingNow)
        {
            // The point closes on the player at up to 3 units per second, so the camera's aim lags
            // whenever the player runs faster than that.
            FollowPoint.position = Vector3.MoveTowards(FollowPoint.position, player.transform.position, Time.deltaTime * 3f);
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("Message");
                // Each click during a walk adds 0.1, so after five clicks the player runs at 1.5
                // times the base 4 units per second, which is 6.
                speedMultiplyer += 0.1f;
                Object.Destroy(GameObject.Instantiate(effectOnClick, player.transform.position, Quaternion.identity), 3);
            }
        }
    }

    void LateUpdate()
    {
        // Running in LateUpdate aims the camera after Update has moved the follow point this
        // frame.
        camera.LookAt(FollowPoint.transform);

    }

    public void RebuildLevel()
    {
        animPlayer.Play("danceThriller 0");
        speedMultiplyer = 1f;
        // Debug mode builds a 3 by 3 grid, while LoadLevel still names the level file by the
        // mission's column count.
        colsNumber = (isDebug) ? 3 : Mission.wantedMission.colsNumber;
        walkEnded = false;
        foreach (var go in listTrailsTrash)
        {
            // Unity's object test skips trails that are already destroyed.
            if (go)
            {
                Destroy(go);
            }
        }
        foreach (WayPointParams wpp in list_WayPointParams)
        {
            if (wpp.ballPoint)
            {
                Destroy(wpp.ballPoint.gameObject);
            }
        }
        // The lists are cleared only after their objects are destroyed, because the loops above
        // read them.
        listTrailsTrash.Clear();
        list_WayPointParams.Clear();
        LoadLevel();

        BuildGrid();
    }

    public void StartWalk()
    {
        // Before RebuildLevel has read a route there is nothing to walk, and Walk would stop on
        // the missing last route with every button locked.
        if (CurrentLevelParams != null && CurrentLevelParams.list_dotswithWay.Count > 0)
        {
            StartCoroutine(Walk());
        }
    }

    void BuildGrid()
    {
        // IDs run row by row from 1: with colsNumber 3, i = 2 and j = 3 gives (2 - 1) * 3 + 3 = 6.
        int ID = 1;
        for (int i = 1; i <= colsNumber; i++)
        {
            for (int j = 1; j <= colsNumber; j++)
            {
                WayPointParams wpp = new WayPointParams();
                wpp.i = i;
                wpp.j = j;
                wpp.dotID = ID;
                Vector3 v3 = goZeroObjInGrid.transform.position;
                // Offsets start at one spacing, so with the default of 7, dot 1 sits 7 along x and
                // z from goZeroObjInGrid, and dot 6 of a 3-column grid sits 14 along x and 21
                // along z.
                wpp.position = new Vector3(v3.x + 1 * i * distanceBetweenPoints, v3.y, v3.z + 1 * j * distanceBetweenPoints);

                // The marker's MeshRenderer is kept so that Walk can recolor it.
                wpp.ballPoint = (GameObject.Instantiate(Resources.Load("s") as GameObject, wpp.position, Quaternion.identity) as GameObject).GetComponent<MeshRenderer>();
                list_WayPointParams.Add(wpp);
                ID++;
            }
        }
    }

    void LoadLevel()
    {
        CurrentLevelParams = new CurrentLevelParams();

        // Level files are text resources named by column count and level ID, such as "Levels/5-2"
        // for a 5-column mission at level 2.
        TextAsset txtAsset = Resources.Load<TextAsset>("Levels/" + Mission.wantedMission.colsNumber + "-" + TableLevel.wantedLevel.ID);

        // Each line is one route: a color name followed by comma-separated dot numbers, such as
        // "red,1,2,5".
        string[] rows = txtAsset.text.Split(new char[] {('\n')});
        for (int k = 0, l = rows.Length; k < l; k++)
        {
            string[] columns = rows[k].Split(new char[] {(',')});
            DotParams dotParams = new DotParams();
            for (int i = 0, l2 = columns.Length; i < l2; i++)
            {
                if (i == 0)
                {
                    // DefineColor turns unknown names into black.
                    dotParams.lineColor32 = DefineColor(columns[i]);
                    continue;
                }
                else
                {
                    int tmp;
                    // A field that fails to parse, such as an empty one after a trailing comma, is
                    // skipped, as no marker would match it.
                    if (int.TryParse(columns[i], out tmp))
                    {
                        dotParams.list_dotWay.Add(tmp);
                    }
                }
            }
            // A row without dots, such as the empty one after a final newline, is no route.
            if (dotParams.list_dotWay.Count > 0)
            {
                CurrentLevelParams.list_dotswithWay.Add(dotParams);
            }
        }
    }

    IEnumerator Walk()
    {
        animPlayer.Play("Run");
        isWalkingNow = true;
        animCamera.speed = 1f;
        // Each Button present now is locked for the walk; the second search at the end unlocks any
        // Button present then.
        Button[] buttons = FindObjectsOfType<Button>();
        foreach (Button b in buttons)
        {
            b.interactable = false;
        }
        // Each pass runs every route, and the last route is marked visited at the end of the pass,
        // so the outer loop ends after one pass.
        do
        {
            for (int j = 0; j < CurrentLevelParams.list_dotswithWay.Count; j++)
            {
                // The player jumps to a route's first dot instead of running there, so no trail
                // joins two routes.
                player.transform.position = GetToPosition(CurrentLevelParams.list_dotswithWay[j].list_dotWay[0]).position;
                GameObject goTrail = GameObject.Instantiate(Resources.Load<GameObject>("Trail"), player.transform.position, Quaternion.identity) as GameObject;
                listTrailsTrash.Add(goTrail);
                // Parenting the trail to the player makes it draw the path; it is unparented at
                // the route's end so that it stays behind.
                goTrail.transform.parent = player.transform;
                Object.Destroy(GameObject.Instantiate(effect, player.transform.position, Quaternion.identity), 3);
                goTrail.GetComponent<TrailRenderer>().material.color = CurrentLevelParams.list_dotswithWay[j].lineColor32;
                // The first dot is walked too; the player already stands on it, so that inner loop
                // waits one frame, colors its marker and moves on.
                for (int i = 0; i < CurrentLevelParams.list_dotswithWay[j].list_dotWay.Count; i++)
                {
                    WayPointParams wpp = GetToPosition(CurrentLevelParams.list_dotswithWay[j].list_dotWay[i]);
                    wpp.ballPoint.material.color = CurrentLevelParams.list_dotswithWay[j].lineColor32;
                    Vector3 to = wpp.position;
                    do
                    {
                        player.transform.LookAt(to);
                        // Movement is scaled by frame time, which keeps the speed per second the
                        // same at any frame rate.
                        player.transform.position = Vector3.MoveTowards(player.transform.position, to, Time.deltaTime * 4f * speedMultiplyer);
                        yield return new WaitForEndOfFrame();
                    } while (Vector3.Distance(player.transform.position, to) != 0);
                }
                goTrail.transform.parent = null;
                CurrentLevelParams.list_dotswithWay[j].visited = true;
                Object.Destroy(GameObject.Instantiate(effect, player.transform.position, Quaternion.identity), 3);
            }
            yield return new WaitForEndOfFrame();
        } while (!CurrentLevelParams.list_dotswithWay[CurrentLevelParams.list_dotswithWay.Count - 1].visited);
        // Restores the dance state, the buttons and the camera speed that the start of Walk
        // changed.
        animPlayer.Play("danceThriller 0");
        walkEnded = true;
        isWalkingNow = false;
        buttons = FindObjectsOfType<Button>();
        foreach (Button b in buttons)
        {
            b.interactable = true;
        }
        animCamera.speed = 0.5f;
    }

    WayPointParams GetToPosition(int pointNumber)
    {
        // Returned when no marker has the number; it is a fresh WayPointParams.
        WayPointParams wpp = new WayPointParams();
        foreach (WayPointParams item in list_WayPointParams)
        {
            if (item.dotID == pointNumber)
            {
                return item;
            }
        }
        return wpp;
    }

    Color32 DefineColor(string _colorName)
    {
        // Names must match exactly, with case; any other string gives opaque black.
        switch (_colorName)
        {
            case "red":
                return Color.red;
            case "green":
                return Color.green;
            case "blue":
                return Color.blue;
            case "yellow":
                return Color.yellow;
            case "cyan":
                return Color.cyan;
            case "pink":
                return new Color32(255, 000, 255, 255);
            case "orange":
                return new Color32(255, 127, 000, 255);
            case "violet":
                return new Color32(148, 031, 180, 255);
            case "darkblue":
                return new Color32(000, 150, 180, 255);
            default:
                return new Color32(000, 000, 000, 255);
        }
    }
}
