using UnityEngine;

/// <summary>
/// Plays a sound effect by its type, and nothing while sound is off.
/// </summary>
public static class SoundEffectsController
{
    public static void Play_ByType(AuType _type)
    {
        if (SoundMusicController.isSoundOn)
        {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Sounds/" + _type.ToString()), Vector3.zero);
        }
    }
}
