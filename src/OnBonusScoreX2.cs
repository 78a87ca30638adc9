/*
 * Score doubler pickup: each touch by the player raises scoreMultiplyer by one, so two pickups
 * starting from 1 give 3. The first pickup adds OnPlayerScoreX2, which times the effect and then
 * resets the multiplier to 1. Further pickups add the stored ScoreX2 seconds to its shared static
 * timer.
 */
using UnityEngine;

public class OnBonusScoreX2 : MonoBehaviour {

    public GameObject goEffect; 

    void OnTriggerEnter (Collider coll) 
    {
        if (coll.tag == "Player")
        {
            GameObject go = Instantiate(goEffect, new Vector3(coll.transform.position.x, coll.transform.position.y + 1, coll.transform.position.z), Quaternion.identity) as GameObject;
            Destroy(go, 2f);

            SoundEffectsController.Play_ByType(AuType.score);

            if (!StaticParams.player.GetComponent<OnPlayerScoreX2>())
            {
                StaticParams.player.AddComponent<OnPlayerScoreX2>();
                StaticParams.scoreMultiplyer++;
            }
            else
            {
                OnPlayerScoreX2.time += PlayerPrefs.GetInt("ScoreX2");
                StaticParams.scoreMultiplyer++;
            }

            Destroy(this.gameObject);
        }
    }
}
