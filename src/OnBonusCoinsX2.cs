/*
 * Coin doubler pickup: each touch by the player raises coinsMultiplyer by one, so two pickups
 * starting from 1 give 3. The first pickup adds OnPlayerCoinsX2, which times the effect and then
 * resets the multiplier to 1. Further pickups add the stored CoinsX2 seconds to its shared static
 * timer.
 */
using UnityEngine;

public class OnBonusCoinsX2 : MonoBehaviour {

    public GameObject goEffect; 

    void OnTriggerEnter (Collider coll) 
    {
        if (coll.tag == "Player")
        {
            GameObject go = Instantiate(goEffect, new Vector3(coll.transform.position.x, coll.transform.position.y + 1, coll.transform.position.z), Quaternion.identity) as GameObject;
            Destroy(go, 2f);

            SoundEffectsController.Play_ByType(AuType.score);

            if (!StaticParams.player.GetComponent<OnPlayerCoinsX2>())
            {
                StaticParams.player.AddComponent<OnPlayerCoinsX2>();
                StaticParams.coinsMultiplyer++;
            }
            else
            {
                OnPlayerCoinsX2.time += PlayerPrefs.GetInt("CoinsX2");
                StaticParams.coinsMultiplyer++;
            }

            Destroy(this.gameObject);
        }
    }
}
