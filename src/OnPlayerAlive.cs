/*
 * Hides any Obstacle the player touches through its OnBonusGlobal, which such obstacles must have;
 * it also loads one shared pickup effect.
 */
using UnityEngine;

public class OnPlayerAlive : MonoBehaviour
{
    public static GameObject effect; 
	
    void Start () 
    {
        if (!effect)
        {
           effect = Resources.Load("RoadElements/3D_PickItem") as GameObject;
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Obstacle")
        {
            coll.GetComponent<OnBonusGlobal>().AddToHidden();
        }
    }
}
