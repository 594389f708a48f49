using System.IO;
using UnityEngine;

/// <summary>
/// The game's music and sounds: one source loops the music, the other plays the sounds (a new sound takes the
/// place of the one playing), each at the volume that the player set, which is kept in PlayerPrefs.
/// Clips are read from Resources/Music and Resources/Sound.
/// </summary>
public class AudioTool
{
    const string MusicVolumeKey = "MusicVolume";
    const string SoundVolumeKey = "SoundVolume";

    static AudioSource musicSource;
    static AudioSource soundSource;
    static float _musicVolume = 1f;
    static float _soundVolume = 1f;

    /// <summary>
    /// Whether the main scene (not a fight) is on.
    /// </summary>
    public static bool MainScene = true;

    public static void Init(AudioSource music, AudioSource sound)
    {
        musicSource = music;
        soundSource = sound;
        _musicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 1f);
        _soundVolume = PlayerPrefs.GetFloat(SoundVolumeKey, 1f);
        if (musicSource != null)
        {
            musicSource.loop = true;
            musicSource.volume = _musicVolume;
        }
        if (soundSource != null)
        {
            soundSource.loop = false;
            soundSource.volume = _soundVolume;
        }
    }

    public static float musicVolume
    {
        get
        {
            return _musicVolume;
        }
        set
        {
            _musicVolume = Mathf.Clamp01(value);
            if (musicSource != null)
            {
                musicSource.volume = _musicVolume;
            }
        }
    }

    public static float soundVolume
    {
        get
        {
            return _soundVolume;
        }
        set
        {
            _soundVolume = Mathf.Clamp01(value);
            if (soundSource != null)
            {
                soundSource.volume = _soundVolume;
            }
        }
    }

    /// <summary>
    /// Loops the music; the music already playing goes on.
    /// </summary>
    public static void PlayMusic(string fileName)
    {
        if (musicSource == null)
        {
            return;
        }
        AudioClip clip = LoadClip("Music/", fileName);
        if (clip == null || (musicSource.clip == clip && musicSource.isPlaying))
        {
            return;
        }
        musicSource.clip = clip;
        musicSource.volume = _musicVolume;
        musicSource.Play();
    }

    public static void PlaySound(string fileName)
    {
        if (soundSource == null || _soundVolume <= 0f)
        {
            return;
        }
        AudioClip clip = LoadClip("Sound/", fileName);
        if (clip != null)
        {
            soundSource.clip = clip;
            soundSource.volume = _soundVolume;
            soundSource.Play();
        }
    }

    public static void SaveVolumeSetting()
    {
        PlayerPrefs.SetFloat(MusicVolumeKey, _musicVolume);
        PlayerPrefs.SetFloat(SoundVolumeKey, _soundVolume);
        PlayerPrefs.Save();
    }

    private static AudioClip LoadClip(string folder, string fileName)
    {
        return Resources.Load(folder + Path.GetFileNameWithoutExtension(fileName), typeof(AudioClip)) as AudioClip;
    }
}
