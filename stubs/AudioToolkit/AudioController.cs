// Stand-in for Audio Toolkit's AudioController: there is no sound device; it remembers what plays, so IsPlaying answers.
using System.Collections.Generic;

public class AudioController
{
    public static AudioController Instance { get; } = new AudioController();

    // Stand-in only: the current music, and the sounds played since the last Reset.
    public static string Music;
    public static readonly HashSet<string> Sounds = new HashSet<string>();

    public float Volume = 1;

    public static void Play(string name)
    {
        Sounds.Add(name);
    }

    public static void PlayMusic(string name)
    {
        Music = name;
    }

    public static bool IsPlaying(string name)
    {
        return (Music != null && name == Music) || Sounds.Contains(name);
    }

    // Stand-in only: the world reset forgets what played.
    public static void Reset()
    {
        Music = null;
        Sounds.Clear();
        Instance.Volume = 1;
    }
}
