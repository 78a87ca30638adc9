/*
 * Hides a track item by deactivating it and listing it on parentTrack.
 */
using UnityEngine;

public class OnBonusGlobal : MonoBehaviour
{
    public Track parentTrack;

    public void AddToHidden()
    {
        parentTrack.list_hiddenElements.Add(this.gameObject);
        this.gameObject.SetActive(false);
    }
}
