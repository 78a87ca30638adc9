/*
 * Shield pickup: on the first touch it adds OnPlayerShield to the player with this effect source.
 * If a shield already exists, it adds the stored shield seconds to that component's time instead;
 * the pickup is then destroyed.
 */
using UnityEngine;

public class OnBonusShield : MonoBehaviour {

    public GameObject goEffectSource;

    void OnTriggerEnter (Collider coll)
    {
        if (coll.tag == "Player")
        {
            SoundEffectsController.Play_ByType(AuType.shield);
            if (!StaticParams.player.GetComponent<OnPlayerShield>())
            {
                StaticParams.player.AddComponent<OnPlayerShield>();
                StaticParams.player.GetComponent<OnPlayerShield>().goEffectSource = goEffectSource;
            }
            else
            {
                StaticParams.player.GetComponent<OnPlayerShield>().time += PlayerPrefs.GetInt("shield");
            }

            Destroy(this.gameObject);
        }
    }
}
