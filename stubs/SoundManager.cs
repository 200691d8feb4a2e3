// Stand-in for the sound plugin (a small working replacement): a scene object that holds the
// game's clips. There is no audio device, so playing a clip prints its name.
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public List<AudioClip> clips = new List<AudioClip>();

    private static SoundManager instance;

    public static bool ignoreLevelLoad { get; private set; }

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public static AudioClip Load(string clipName)
    {
        return instance.clips.Find(clip => clip.name == clipName);
    }

    public static void PlaySFX(AudioClip clip)
    {
        Debug.Log("[SoundManager] playing " + clip.name);
    }

    public static void SetIgnoreLevelLoad(bool ignore)
    {
        ignoreLevelLoad = ignore;
    }
}
