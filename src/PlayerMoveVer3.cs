using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the player forward in one of three lanes while a round is live, and ends the round at an
/// obstacle unless god or a shield is on.
/// </summary>
public class PlayerMoveVer3 : MonoBehaviour
{
    public float speed = 10.0f;
    public float laneWidth = 2.0f;
    public float laneChangeSpeed = 15.0f;
    public bool god;

    int lane;

    void Update()
    {
        if (StaticParams.isGameOver || StaticParams.player != gameObject)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow) && lane > -1)
        {
            lane--;
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow) && lane < 1)
        {
            lane++;
        }

        float turbo = GetComponent<OnPlayerTurbo>() ? 2.0f : 1.0f;
        Vector3 pos = transform.position;
        pos.x = Mathf.MoveTowards(pos.x, lane * laneWidth, Time.deltaTime * laneChangeSpeed);
        pos.z += Time.deltaTime * speed * StaticParams.speedMultiplyer * turbo;
        transform.position = pos;
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Obstacle" && !StaticParams.isGameOver && !god && !GetComponent<OnPlayerShield>())
        {
            StaticParams.isGameOver = true;
            lane = 0;
            GetComponent<Animator>().Play("fallBack");
            Controller.instance.GameOver();
        }
    }

    /// <summary>
    /// Revives the player after the video: it stands up, and runs on unhurt for a short while.
    /// </summary>
    public IEnumerator Alive()
    {
        god = true;
        OnPlayerAlive alive = gameObject.AddComponent<OnPlayerAlive>();
        GetComponent<Animator>().Play("standUpFromBack");
        yield return new WaitForSeconds(1.0f);
        GetComponent<Animator>().Play("Run");
        StaticParams.isGameOver = false;
        yield return new WaitForSeconds(2.0f);
        god = false;
        Destroy(alive);
    }
}
