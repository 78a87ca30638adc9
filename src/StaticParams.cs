using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The state of a round that every script reads, and the prefabs that Controller loads.
/// </summary>
public class StaticParams : MonoBehaviour
{
    public static GameObject player;
    public static float score;
    public static int scoreMultiplyer = 1;
    public static int coinsMultiplyer = 1;
    public static float speedMultiplyer = 1.0f;
    public static int scoreInMemory;
    public static bool isGameOver = true;
    public static bool isLoadCompleted;
    // 1 is a black screen, 0 a clear one.
    public static float fade;

    public List<GameObject> list_Bonuses = new List<GameObject>();
    public List<GameObject> list_Candies = new List<GameObject>();

    void Awake()
    {
        // A runner scene opens in the shop: no round is live until StartGame.
        isGameOver = true;
        isLoadCompleted = false;
    }

    /// <summary>
    /// Fades the screen in as a scene opens.
    /// </summary>
    public static IEnumerator AutoFade()
    {
        fade = 1.0f;
        while (fade > 0)
        {
            fade = Mathf.MoveTowards(fade, 0, Time.deltaTime * 2.0f);
            yield return null;
        }
    }

    /// <summary>
    /// Fades the screen out, then opens the scene. Leaving a finished round fades slower.
    /// </summary>
    public static IEnumerator AutoFade(string _levelName, bool _isRoundOver)
    {
        float speed = _isRoundOver ? 1.0f : 2.0f;
        while (fade < 1)
        {
            fade = Mathf.MoveTowards(fade, 1, Time.deltaTime * speed);
            yield return null;
        }
        Application.LoadLevel(_levelName);
    }

    /// <summary>
    /// A story level is won: a key is given and the level is saved as passed.
    /// </summary>
    public static void DropKey()
    {
        PlayerPrefs.SetInt("keys", PlayerPrefs.GetInt("keys") + 1);
        PlayerPrefs.SetInt("Level_" + mapSceneController.currentSelectedLevel.levelNumber.ToString(), 1);
        PlayerPrefs.Save();
    }
}
