/*
 * Holds references to weather effect objects and offers methods that switch each one on, or
 * several off. Start exits without an enemy formation or below stage 6, then branches on the
 * formation's chapter; every case shown only breaks. None of the Go_ methods are called from
 * Start.
 */
using UnityEngine;

public class EnvironmentOp : MonoBehaviour
{
    public GameObject RainEffect;
    public GameObject SnowEffect;
    public GameObject LeafEffect;
    public GameObject SnowHeavyEffect;
    public GameObject SnowMediumEffect;
    public GameObject SakuraEffect;
    public GameObject FlyEffect;
    public GameObject DustEffect;
    public GameObject LittleFireEffect;

    void Start()
    {
        // Without a current enemy formation there is no chapter to branch on, so nothing is
        // configured.
        if (DataSource.CurrentEnemyZhen == null)
        {
            return;
        }

        // Stages 1–5 keep the scene without weather.
        if (DataSource.CurrentEnemyZhen.Stage < 6)
        {
            return;
        }

        switch (DataSource.CurrentEnemyZhen.Chapter)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;

            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
            case 18:
                break;

        }

    }

    void Go_Rain()
    {
        // Each Go_ method skips an effect slot left unassigned in the inspector.
        if (RainEffect != null)
        {
            RainEffect.SetActive(true);
        }
    }

    void Go_Snow()
    {
        if (SnowEffect != null)
        {
            SnowEffect.SetActive(true);
        }
    }

    void Go_SnowHeavy()
    {
        if (SnowHeavyEffect != null)
        {
            SnowHeavyEffect.SetActive(true);
        }
    }

    void Go_Leaf()
    {
        if (LeafEffect != null)
        {
            LeafEffect.SetActive(true);
        }
    }

    void Go_Sakura()
    {
        if (SakuraEffect != null)
        {
            SakuraEffect.SetActive(true);
        }
    }

    void Go_Fly()
    {
        if (FlyEffect != null)
        {
            FlyEffect.SetActive(true);
        }
    }
    void Go_Dust()
    {
        if (DustEffect != null)
        {
            DustEffect.SetActive(true);
        }
    }
    void Go_LittleFire()
    {
        if (LittleFireEffect != null)
        {
            LittleFireEffect.SetActive(true);
        }
    }
    void Go_None()
    {
        // Turns off six effects: rain, snow, heavy snow, leaf, sakura and fly. Dust, little fire
        // and medium snow are not touched.
        RainEffect.SetActive(false);
        SnowEffect.SetActive(false);
        SnowHeavyEffect.SetActive(false);
        LeafEffect.SetActive(false);
        SakuraEffect.SetActive(false);
        FlyEffect.SetActive(false);
    }
}
