/*
 * Turbo adds the saved "turbo" value to time, writing 8 when it is unset (0), and turns
 * PlayerMoveVer3's god on. While a round is live it counts time down in seconds. At zero it turns
 * god off and removes its effect and then itself. PlayerMoveVer3 doubles forward speed while this
 * component exists.
 */
using UnityEngine;

/// <summary>
/// The turbo on the player: it runs faster and unhurt while it lasts.
/// </summary>
public class OnPlayerTurbo : MonoBehaviour
{
    public GameObject goSourceEffectTurboFront;
    public float time;

    GameObject goEffect;

    void Start()
    {
        if (PlayerPrefs.GetInt("turbo") == 0)
        {
            PlayerPrefs.SetInt("turbo", 8);
        }
        time += PlayerPrefs.GetInt("turbo");
        GetComponent<PlayerMoveVer3>().god = true;
        goEffect = Instantiate(goSourceEffectTurboFront, transform.position, Quaternion.identity) as GameObject;
        goEffect.transform.parent = transform;
    }

    void Update()
    {
        if (!StaticParams.isGameOver)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                GetComponent<PlayerMoveVer3>().god = false;
                Destroy(goEffect);
                Destroy(this);
            }
        }
    }
}
