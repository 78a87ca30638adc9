/*
 * Times the coin doubler: Start sets the static time to the stored CoinsX2 seconds (8 if unset).
 * When the coroutine has counted it down, it resets coinsMultiplyer to 1 and removes itself.
 */
using UnityEngine;
using System.Collections;

public class OnPlayerCoinsX2 : MonoBehaviour {

    public static float time;

    void Start()
    {
        if (PlayerPrefs.GetInt("CoinsX2") == 0)
        {
            PlayerPrefs.SetInt("CoinsX2", 8);
        }
        time = PlayerPrefs.GetInt("CoinsX2");
        StartCoroutine(Do());
    }

    IEnumerator Do()
    {
        while (time > 0)
        {
            yield return new WaitForEndOfFrame();
            time -= Time.deltaTime;
        }
        StaticParams.coinsMultiplyer = 1;
        Destroy(this);
    }
}
