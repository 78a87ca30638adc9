using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The players shop: the saved player stands at the shop spot, the other loaded players are hidden.
/// </summary>
public class ShopControllerPlayers : MonoBehaviour
{
    public List<GameObject> list_Players = new List<GameObject>();

    GameObject goPanelShopPlayers;

    void Awake()
    {
        goPanelShopPlayers = Helpers.Find("PanelShopPlayers");
    }

    /// <summary>
    /// The saved choice is an index into list_Players; unset, it is the first player.
    /// </summary>
    public void InitShop()
    {
        int index = Mathf.Clamp(PlayerPrefs.GetInt("currentPlayer"), 0, list_Players.Count - 1);
        StaticParams.player = list_Players[index];
        StaticParams.player.transform.position = Vector3.zero;
        HideOtherPlayers();
        StaticParams.player.SetActive(true);
    }

    public void StartShopPlayers()
    {
        goPanelShopPlayers.SetActive(true);
        StaticParams.player.SetActive(true);
    }

    /// <summary>
    /// Leaves only the chosen player; the players shop panel goes with the others.
    /// </summary>
    public void HideOtherPlayers()
    {
        foreach (GameObject go in list_Players)
        {
            if (go != StaticParams.player)
            {
                go.SetActive(false);
            }
        }
        goPanelShopPlayers.SetActive(false);
    }
}
