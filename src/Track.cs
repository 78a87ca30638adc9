using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A section of the road. Its origin is its middle, so it reaches terrainSizeZ either way.
/// </summary>
public class Track : MonoBehaviour
{
    public float terrainSizeZ = 200.0f;
    public float laneWidth = 2.0f;
    public List<GameObject> list_hiddenElements = new List<GameObject>();

    void Awake()
    {
        foreach (OnBonusGlobal item in GetComponentsInChildren<OnBonusGlobal>(true))
        {
            item.parentTrack = this;
        }
    }

    public void AddToHidden(GameObject _go)
    {
        list_hiddenElements.Add(_go);
        _go.SetActive(false);
    }

    /// <summary>
    /// Brings back the pickups and obstacles taken on the last pass; coins go back to their place.
    /// </summary>
    public void ShowHiddenAgain()
    {
        foreach (GameObject go in list_hiddenElements)
        {
            if (go)
            {
                if (go.GetComponent<OnBonusCoin>())
                {
                    go.transform.localPosition = go.GetComponent<OnBonusCoin>().defaultPosition;
                }
                go.SetActive(true);
            }
        }
        list_hiddenElements.Clear();
    }

    /// <summary>
    /// Lays a random loaded bonus in a side lane of this section.
    /// </summary>
    public void DropBonus()
    {
        List<GameObject> list_Bonuses = Controller.instance.GetComponent<StaticParams>().list_Bonuses;
        GameObject res = list_Bonuses[Random.Range(0, list_Bonuses.Count)];
        float x = Random.Range(0, 2) == 0 ? -laneWidth : laneWidth;
        GameObject go = Instantiate(res, transform.position + new Vector3(x, 0.5f, 0), Quaternion.identity) as GameObject;
        go.transform.parent = transform;
        Controller.instance.list_BonusesOnScene.Add(go);
    }

    public void StartRotateAnimations()
    {
        SetAnimations(true);
    }

    public void StopRotateAnimations()
    {
        SetAnimations(false);
    }

    void SetAnimations(bool _on)
    {
        foreach (Animator anim in GetComponentsInChildren<Animator>(true))
        {
            anim.enabled = _on;
        }
    }
}
