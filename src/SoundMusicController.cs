using UnityEngine;

/// <summary>
/// Plays the music and keeps the sound switch in PlayerPrefs ("soundOff" is 1 while it is off).
/// </summary>
public class SoundMusicController : MonoBehaviour
{
    public static SoundMusicController instance;

    AudioSource music;

    public static bool isSoundOn
    {
        get { return PlayerPrefs.GetInt("soundOff") == 0; }
    }

    void Awake()
    {
        instance = this;
        music = GetComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("Sounds/music");
    }

    void Start()
    {
        music.mute = !isSoundOn;
        music.Play();
    }

    public static void SwitchON_OFFSound()
    {
        PlayerPrefs.SetInt("soundOff", isSoundOn ? 1 : 0);
        PlayerPrefs.Save();
        Debug.Log(isSoundOn ? "Sound on" : "Sound off");
        if (instance)
        {
            instance.music.mute = !isSoundOn;
            instance.music.Play();
        }
    }
}
