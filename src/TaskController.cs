using UnityEngine;

/// <summary>
/// Counts the finished rounds and records the play-20-games task as done once there are 20.
/// </summary>
public class TaskController : MonoBehaviour
{
    public static TaskController instance;
    public int gamesToPlay = 20;

    void Awake()
    {
        instance = this;
        // The handler is static, so a scene loaded again subscribes it once.
        Controller.OnGameOver -= CountGame;
        Controller.OnGameOver += CountGame;
    }

    static void CountGame()
    {
        PlayerPrefs.SetInt("gamesPlayed", PlayerPrefs.GetInt("gamesPlayed") + 1);
    }

    public void OnGameoverCheckCompletedTasks()
    {
        if (PlayerPrefs.GetInt("gamesPlayed") >= gamesToPlay && PlayerPrefs.GetInt("taskPlay20Games") == 0)
        {
            PlayerPrefs.SetInt("taskPlay20Games", 1);
            PlayerPrefs.Save();
            Debug.Log(Language.Translate(TextMessage.play20Games) + ": " + Language.Translate(TextMessage.TaskCompleted));
        }
    }
}
