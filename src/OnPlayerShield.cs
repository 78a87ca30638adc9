using UnityEngine;

/// <summary>
/// The shield on the player: obstacles run into while it lasts are hidden and the round goes on.
/// </summary>
public class OnPlayerShield : MonoBehaviour
{
    public GameObject goEffectSource;
    public float time;

    GameObject goEffect;

    void Start()
    {
        // A duration of 0 means unset, so it becomes 8 seconds.
        if (PlayerPrefs.GetInt("shield") == 0)
        {
            PlayerPrefs.SetInt("shield", 8);
        }
        time += PlayerPrefs.GetInt("shield");
        goEffect = Instantiate(goEffectSource, transform.position, Quaternion.identity) as GameObject;
        goEffect.transform.parent = transform;
    }

    void Update()
    {
        if (!StaticParams.isGameOver)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                Destroy(goEffect);
                Destroy(this);
            }
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Obstacle" && time > 0)
        {
            coll.GetComponent<OnBonusGlobal>().AddToHidden();
        }
    }
}
