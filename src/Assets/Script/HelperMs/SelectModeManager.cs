/*
 * Shows the mode-choice panel for the card selected in the embattle screen. Open fills both labels
 * with the texts for the hero's character and marks the current mode. SelectModeA and SelectModeB
 * only hide the panel and leave the mode unchanged.
 */
using UnityEngine;

public class SelectModeManager : MonoBehaviour
{
    public UiEmbattle UiEmbattle;
    public UILabel ModeLabelA;
    public UILabel ModeLabelB;

    public GameObject CurrentA;
    public GameObject CurrentB;

    /// <summary>
    /// These are serialized fields, so values set in the inspector replace these defaults.
    /// </summary>
    public string DesArcherA = "攻击速度提高20%";

    public string DesArcherB = "对敌方血量最低的敌人造成80%伤害";

    public string DesWizardA = "暴击率提高30%";

    public string DesWizardB = "每次攻击对敌方全体造成30的伤害";

    public string DesFighterA = "攻击力提高20%";

    public string DesFighterB = "降低50%所承受的伤害";

    public void SelectModeA()
    {
        this.Close();
    }

    public void SelectModeB()
    {
        this.Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        // Requires the current card to carry a CardItem with its hero configuration.
        BattleConfig battleconfig = UiEmbattle.CurrentCard.GetComponent<CardItem>().MyHerosMs;

        int character = battleconfig.hero.Character;
        int param2 = battleconfig.hero.Mode;
        // Characters other than the three handled ones leave the labels with their previous text.
        switch (character)
        {
            case (int)DataManager.HeroCharacter.Fighter:

                ModeLabelA.text = DesFighterA;
                ModeLabelB.text = DesFighterB;
                break;
            case (int)DataManager.HeroCharacter.Archer:

                ModeLabelA.text = DesArcherA;
                ModeLabelB.text = DesArcherB;

                break;
            case (int)DataManager.HeroCharacter.Wizard:

                ModeLabelA.text = DesWizardA;
                ModeLabelB.text = DesWizardB;
                break;

        }
        // A mode other than A or B leaves both markers as they were.
        switch (param2)
        {
            case (int)HeroMode.A:
                CurrentA.SetActive(true);
                CurrentB.SetActive(false);
                break;
            case (int)HeroMode.B:
                CurrentA.SetActive(false);
                CurrentB.SetActive(true);
                break;
        }

    }
}
