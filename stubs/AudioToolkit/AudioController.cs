// Stand-in for Audio Toolkit (ClockStone): plays audio items by their ID. Nothing sounds: each play is recorded as the
// item's AudioObject, which plays until the item is stopped or, for music, until other music is played.
using System.Collections.Generic;

public class AudioController
{
    private static readonly Dictionary<string, AudioObject> s_playing = new Dictionary<string, AudioObject>();
    private static AudioObject s_music;

    // No item has a null ID: as for an item the toolkit does not have, nothing plays and null comes back.
    public static AudioObject Play(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
    {
        if (audioID == null)
        {
            return null;
        }
        AudioObject audio = new AudioObject(audioID);
        s_playing[audioID] = audio;
        return audio;
    }

    public static AudioObject PlayMusic(string audioID, float volume)
    {
        if (s_music != null)
        {
            Stop(s_music.audioID, 0f);
        }
        s_music = Play(audioID, volume);
        return s_music;
    }

    // Returns whether the item was playing.
    public static bool Stop(string audioID, float fadeOutLength)
    {
        AudioObject audio;
        if (!s_playing.TryGetValue(audioID, out audio))
        {
            return false;
        }
        s_playing.Remove(audioID);
        if (audio == s_music)
        {
            s_music = null;
        }
        return true;
    }
}
