using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the day's quests in the daily quest panel, WaveController.dqtemps at index: its text and
/// progress, shown again each time the panel opens, and a get button once it is finished.
/// </summary>
public class BouderDailyQuest : MonoBehaviour
{
    public int index;
    public Text nameText;
    public Text numberText;
    public GameObject btnGet;

    void OnEnable()
    {
        Display();
    }

    public void Display()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            nameText.text = WaveController.dailyquestTextsVN[WaveController.dqtemps[index].index];
        }
        else
        {
            nameText.text = WaveController.dailyquestTexts[WaveController.dqtemps[index].index];
        }
        numberText.text = WaveController.dqtemps[index].current + "/" + WaveController.dqtemps[index].total;
        btnGet.SetActive(WaveController.dqtemps[index].current >= WaveController.dqtemps[index].total && WaveController.dqtemps[index].done == 0);
    }

    /// <summary>
    /// Marks the quest done and counts it, unless the two-diamond bonus was already taken (-1). At
    /// five the bonus button turns on, as MenuController.BtnDailyQuest does.
    /// </summary>
    public void BtnGet()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        WaveController.dqtemps[index].done = 1;
        if (DataString.totaldailyquestdone >= 0)
        {
            DataString.totaldailyquestdone++;
        }
        if (DataString.totaldailyquestdone >= 5)
        {
            MenuController.mc.btnget2Diamond.interactable = true;
        }
        MenuController.mc.CheckWarningDailyQuest();
        Display();
    }
}
