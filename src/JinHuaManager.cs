/*
 * Plays the evolve sequence. Setup resets EvolveManager, shows the object and starts it. Enabling
 * the object mutes the music and plays an upgrade sound, and disabling it restores the saved music
 * volume.
 */
using UnityEngine;

public class JinHuaManager : MonoBehaviour
{
    public EvolveManager EvolveManager;

    float _musicVolume;



    void OnEnable()
    {
        Test();



        // Saves the volume before muting it, so that OnDisable can restore it.
        _musicVolume = AudioTool.musicVolume;
        AudioTool.musicVolume = 0;
        AudioTool.PlaySound("Upgrade.mp3");
    }
    public void Test()
    {
        Start1(); 
    }
    void Start1()
    {

    }

    public void Setup(HeroConfig oldData, HeroConfig newData)
    {
        // Reset runs before activation, and activation triggers OnEnable, so the sound starts
        // before EvolveManager.Setup is called.
        EvolveManager.Reset();
        gameObject.SetActive(true);
        EvolveManager.Setup(oldData, newData);
        EvolveManager.StarGo();
    }

    void OnDisable()
    {
        AudioTool.musicVolume = _musicVolume;
    }
}
