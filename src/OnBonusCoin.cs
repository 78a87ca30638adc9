/*
 * Coin pickup: when the player touches it, it plays a sound and adds coinsMultiplyer to the stored
 * money, which is 2 while one coin doubler runs. It then shows a two-second effect one unit above
 * the player and hides itself through OnBonusGlobal.
 */
using UnityEngine;

public class OnBonusCoin : MonoBehaviour {

    public GameObject goEffect; 

    public Vector3 defaultPosition = Vector3.zero;

	void Start ()
    {
	    // A zero vector counts as unset, so the local position from the scene is recorded.
	    if(defaultPosition == Vector3.zero)
        {
            defaultPosition = transform.localPosition;
        }
	}
	    
    void OnTriggerEnter (Collider coll) 
    {
        if (coll.tag == "Player")
        {
            SoundEffectsController.Play_ByType(AuType.coin);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + StaticParams.coinsMultiplyer);

            GameObject go = Instantiate(goEffect, new Vector3(coll.transform.position.x, coll.transform.position.y + 1, coll.transform.position.z), Quaternion.identity) as GameObject;
            Destroy(go, 2f);

            GetComponent<OnBonusGlobal>().AddToHidden();
        }
    }
}
