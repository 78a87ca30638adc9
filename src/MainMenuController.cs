/*
 * Wires the main menu buttons and fills in the menu notices. Story mode fades to the map scene;
 * free run fades to the runner with story mode turned off. Start shows the free-pony task while
 * fewer than 100 keys are stored, and shows a memory notice on devices under 512 MB.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

    Button
        ButtonStoryMode,
        ButtonFreeRun;

    void Awake()
    {
        ButtonStoryMode = Helpers.Find("ButtonStoryMode", typeof(Button)) as Button;
        ButtonFreeRun = Helpers.Find("ButtonFreeRun", typeof(Button)) as Button;

        Buttons();
    }

    void Buttons()
    {
        ButtonStoryMode.onClick.AddListener(() =>
                                            {
                                                Debug.Log("ButtonStoryMode");
                                                StartCoroutine(StaticParams.AutoFade("map", false));
                                            });

        ButtonFreeRun.onClick.AddListener(() =>
                                            {
                                                Debug.Log("ButtonFreeRun");
                                                StartCoroutine(StaticParams.AutoFade("Game_Runner", false));
                                                Controller.isStoryMode = false;
                                            });
    }

    void Start()
    {

        if (PlayerPrefs.GetInt("keys") < 100)
        {
            (Helpers.Find("TextTaskOfGame", typeof(Text)) as Text).text = Language.Translate(TextMessage.TaskFreePony);
        }

        if (SystemInfo.systemMemorySize < 512)
        {
            (Helpers.Find("TextMemoryAttention", typeof(Text)) as Text).text = Language.Translate(TextMessage.Attention);
            // The giftForPass key makes the 34-key gift one-time, because later launches find the
            // key and skip it.
            if (!PlayerPrefs.HasKey("giftForPass"))
            {
                PlayerPrefs.SetInt("keys", PlayerPrefs.GetInt("keys") + 34);
                PlayerPrefs.SetInt("giftForPass", 1);
            }
        }

        // Needs ManagerGoogle to have set its static analytics object already, or the call fails
        // on null.
        ManagerGoogle.LogAnalytics("MainMenu");

        // Reactivates the shared start section that level loading moves aside or repositions.
        if (mapSceneController.sectionStartLuna)
        {
            mapSceneController.sectionStartLuna.SetActive(true);
        }
    }
}
