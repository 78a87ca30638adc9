/*
 * Runs a timed magnet on the player. While it is active, it collects Bonus and Coin objects
 * entering its trigger and pulls them toward the player each frame. OnBonusMagnet creates it and
 * sets isMagnetActive, or extends magnetTimer if a magnet already exists; the static flags tell it
 * which case applies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagnetController : MonoBehaviour
{
    public static bool isMagnetActive;
    public static bool playerHaveMagnet = false;
    public static float magnetTimer;

    Transform targetPlayer;

    public List<GameObject> list_Bonuses = new List<GameObject>();

    void Start()
    {
        if (PlayerPrefs.GetInt("magnet") == 0)
        {
            PlayerPrefs.SetInt("magnet", 8);
        }
        // Adds the stored duration (8 seconds by default) to the static timer instead of
        // overwriting it.
        magnetTimer += PlayerPrefs.GetInt("magnet");
        targetPlayer = StaticParams.player.transform;
        playerHaveMagnet = true;
    }

    void Update()
    {
        if (playerHaveMagnet && !StaticParams.isGameOver)
        {
            magnetTimer -= Time.deltaTime;
            if (magnetTimer < 0)
            {
                StartCoroutine(StopMagnet());
            }
        }

        foreach (var item in list_Bonuses)
        {
            if (item)
            {
                // Moves each item toward the player at 14 units per second.
                item.transform.position = Vector3.MoveTowards(item.transform.position, targetPlayer.position, Time.deltaTime * 14f);
            }
        }

        // Removes at most one destroyed or deactivated item per frame; the break is needed because
        // changing the list inside foreach would throw.
        foreach (var item in list_Bonuses)
        {
            if (!item)
            {
                list_Bonuses.Remove(item); 
                break;
            }

            if (!item.activeInHierarchy)
            {
                list_Bonuses.Remove(item);
                break;
            }
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (isMagnetActive)
        {
            if (coll.gameObject.tag == "Bonus" || coll.gameObject.tag == "Coin")
            {
                list_Bonuses.Add(coll.gameObject);
            }
        }
    }

    /// <summary>
    /// Stops collecting new items, waits until every pulled item has left the list, then resets the
    /// static state and destroys the magnet.
    /// </summary>
    IEnumerator StopMagnet()
    {
        isMagnetActive = false;

        while (list_Bonuses.Count > 0)
        {
            yield return new WaitForEndOfFrame();
        }
        playerHaveMagnet = false;
        // The timer went below zero while the pulled items came in; the next magnet starts from 0.
        magnetTimer = 0;
        list_Bonuses.Clear();
        this.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
}
