/*
 * Bomb pickup on the runner track that clears obstacles. Start gives it a kinematic, gravity-free
 * Rigidbody so trigger messages fire without physics moving it. It remembers the Track of the last
 * Terrain it touched. When the player hits it, its SphereCollider is enabled for the 0.1 seconds
 * before it is destroyed. Each Obstacle it touches gets a two-second effect and, if a track is
 * known, is hidden on that track. With inMenu set, it ignores all contacts.
 */
using UnityEngine;

public class OnBonusBomb : MonoBehaviour {
    
    public GameObject effeectChildren;

	void Start () {
        this.gameObject.AddComponent<Rigidbody>();
        this.GetComponent<Rigidbody>().useGravity = false;
        this.GetComponent<Rigidbody>().isKinematic = true;
	}

    Track currentTrack;

    public bool inMenu;

	void OnTriggerEnter (Collider coll)
    {
        if (!inMenu)
        {
            if (coll.tag == "Player")
            {
                SoundEffectsController.Play_ByType(AuType.bomb);
                this.GetComponent<SphereCollider>().enabled = true;
                Destroy(this.gameObject, 0.1f);
            }
            else if (coll.tag == "Obstacle")
            {
                GameObject go = Instantiate(effeectChildren, coll.gameObject.transform.position, Quaternion.identity) as GameObject;
                Destroy(go, 2f);

                if (currentTrack)
                {
                    currentTrack.AddToHidden(coll.gameObject);
                }
            }
            else if (coll.tag == "Terrain")
            {
                currentTrack = coll.gameObject.transform.parent.GetComponent<Track>();
            }
        }
    }
}
