/*
 * Magnet pickup: if no magnet is active, it spawns the MagnetOnPlayer prefab as a child of the
 * player, keeping the prefab's name, and switches collection on. Otherwise it switches collection
 * on again and adds the stored magnet seconds to the running timer.
 */
using UnityEngine;

public class OnBonusMagnet : MonoBehaviour {

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player")
        {
            SoundEffectsController.Play_ByType(AuType.magnet);
            if (!MagnetController.playerHaveMagnet)
            {
                GameObject res = Resources.Load<GameObject>("MagnetOnPlayer");
                GameObject go = Instantiate(res, StaticParams.player.transform.position, Quaternion.identity) as GameObject;
                go.name = res.name;
                go.transform.parent = StaticParams.player.transform;

                MagnetController.isMagnetActive = true;
            }
            else
            {
                MagnetController.isMagnetActive = true;
                MagnetController.magnetTimer += PlayerPrefs.GetInt("magnet");
            }

            Destroy(this.gameObject);
        }
    }
}
