/*
 * The bonus shop gathers bonus prefabs through AwakeStorePrices. StartShopBonuses swaps the
 * players panel for the bonuses panel. On the first opening only, it clones each gathered bonus
 * under ShopBonusesElements, and later openings reshow those same clones. HideShop hides them
 * along with the panel. Awake's name lookups must have run before either shop method.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bonus shop: each loaded bonus is shown under ShopBonusesElements at its height in the shop.
/// </summary>
public class ShopControllerBonusesSlider : MonoBehaviour
{
    public List<OnBonusForShop> list_BonusesForShop = new List<OnBonusForShop>();
    public float distanceBetweenBonuses = 3.0f;

    List<GameObject> list_ShownBonuses = new List<GameObject>();
    GameObject goPanelShopBonuses, goPanelShopPlayers;
    Transform shopBonusesElements;

    void Awake()
    {
        goPanelShopBonuses = Helpers.Find("PanelShopBonuses");
        goPanelShopPlayers = Helpers.Find("PanelShopPlayers");
        shopBonusesElements = Helpers.Find("ShopBonusesElements").transform;
    }

    public void AwakeStorePrices(OnBonusForShop _bonus)
    {
        list_BonusesForShop.Add(_bonus);
    }

    public void StartShopBonuses()
    {
        goPanelShopPlayers.SetActive(false);
        goPanelShopBonuses.SetActive(true);

        // Clones are made once, so a bonus added to the list after the first opening is never
        // shown.
        if (list_ShownBonuses.Count == 0)
        {
            for (int i = 0; i < list_BonusesForShop.Count; i++)
            {
                // The i-th bonus sits i × 3 to the right of the anchor, raised by its shop height.
                // With the anchor at (30, 0, 0), a first bonus at height 1 lands at (30, 1, 0).
                Vector3 pos = shopBonusesElements.position + new Vector3(i * distanceBetweenBonuses, list_BonusesForShop[i].YposInShop, 0);
                GameObject go = Instantiate(list_BonusesForShop[i].gameObject, pos, Quaternion.identity) as GameObject;
                go.transform.parent = shopBonusesElements;
                // Shown, not picked up.
                if (go.GetComponent<OnBonusBomb>())
                {
                    go.GetComponent<OnBonusBomb>().inMenu = true;
                }
                list_ShownBonuses.Add(go);
            }
        }

        foreach (GameObject go in list_ShownBonuses)
        {
            go.SetActive(true);
        }
    }

    public void HideShop()
    {
        goPanelShopBonuses.SetActive(false);
        foreach (GameObject go in list_ShownBonuses)
        {
            go.SetActive(false);
        }
    }
}
