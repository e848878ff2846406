using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the mission about to be played in each mode; its play button loads Gameplay.
/// </summary>
public class MissionInfoPanel : MonoBehaviour
{
    public int[] listdungeon = new int[3];
    public Text nameText;
    public Text infoText;

    public void DisplayCampainMode()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            nameText.text = "NHIỆM VỤ " + (MenuController.currentMission + 1);
        }
        else
        {
            nameText.text = "MISSION " + (MenuController.currentMission + 1);
        }
        infoText.text = DataString.NAMEMAP[MenuController.mc.currentMap];
        gameObject.SetActive(true);
    }

    public void DisplaySurvivalMode()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            nameText.text = "SINH TỒN";
        }
        else
        {
            nameText.text = "SURVIVAL";
        }
        infoText.text = "BEST WAVE " + DataString.bestwave;
        gameObject.SetActive(true);
    }

    public void DisplayDungeonChallenger()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            nameText.text = "THỬ THÁCH " + (MenuController.currentDungeonChallenger + 1);
        }
        else
        {
            nameText.text = "DUNGEON " + (MenuController.currentDungeonChallenger + 1);
        }
        infoText.text = DataString.NAMEMAP[MenuController.mc.currentMap];
        gameObject.SetActive(true);
    }

    /// <summary>
    /// i is the position in listdungeon of the dungeon to play.
    /// </summary>
    public void BtnSelectDungeon(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.currentDungeonChallenger = listdungeon[i];
        DisplayDungeonChallenger();
    }

    public void BtnPlay()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.loadingPanel.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    public void BtnClose()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        gameObject.SetActive(false);
    }
}
