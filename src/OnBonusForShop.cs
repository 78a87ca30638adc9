/*
 * Holds an item's shop prices, the values to add, and its display height.
 */
using UnityEngine;

public class OnBonusForShop : MonoBehaviour {
    public int[] prices;
    public int[] valuesToAdd;

    public float YposInShop;
}
