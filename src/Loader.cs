/*
 * Loads the Game_Runner scene as soon as this object starts.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

    void Start()
    {
        Application.LoadLevel("Game_Runner");
    }
}
