/*
 * Turbo pickup: on the first touch it adds OnPlayerTurbo to the player with the front effect
 * source. If turbo is already running, it adds the stored turbo seconds to that component's time
 * instead; the pickup is then destroyed.
 */
using UnityEngine;

public class OnBonusTurbo : MonoBehaviour {

    public GameObject goSourceEffectTurboFront;

    void OnTriggerEnter (Collider coll) 
    {
        if (coll.tag == "Player")
        {
            SoundEffectsController.Play_ByType(AuType.getitem);
            if (!StaticParams.player.GetComponent<OnPlayerTurbo>())
            {
                StaticParams.player.AddComponent<OnPlayerTurbo>();
                StaticParams.player.GetComponent<OnPlayerTurbo>().goSourceEffectTurboFront = goSourceEffectTurboFront;
            }
            else
            {
                StaticParams.player.GetComponent<OnPlayerTurbo>().time += PlayerPrefs.GetInt("turbo");
            }
            Destroy(this.gameObject);
        }
    }
}
