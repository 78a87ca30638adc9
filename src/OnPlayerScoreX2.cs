/*
 * Times the score doubler: Start sets the static time to the stored ScoreX2 seconds (8 if unset).
 * When the coroutine has counted it down, it resets scoreMultiplyer to 1 and removes itself.
 */
using UnityEngine;
using System.Collections;

public class OnPlayerScoreX2 : MonoBehaviour {

    public static float time;

    void Start()
    {
        if (PlayerPrefs.GetInt("ScoreX2") == 0)
        {
            PlayerPrefs.SetInt("ScoreX2", 8);
        }
        time = PlayerPrefs.GetInt("ScoreX2");
        StartCoroutine(Do());
    }

    IEnumerator Do()
    {
        while (time > 0)
        {
            yield return new WaitForEndOfFrame();
            time -= Time.deltaTime;
        }
        StaticParams.scoreMultiplyer = 1;
        Destroy(this);
    }
}
