using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A campaign mission's point on its map. The tenth point of each map is the mini-boss.
/// </summary>
public class MissionPoint : MonoBehaviour
{
    public int mission;
    public Image img;

    void OnEnable()
    {
        if (mission < DataString.missionpass)
        {
            img.sprite = mission % 10 == 9 ? MenuController.mc.misionminibosspassSp : MenuController.mc.missionpassSp;
        }
        else if (WaveController.missions[mission].unlock == 1)
        {
            img.sprite = mission % 10 == 9 ? MenuController.mc.missionminibossunlockSp : MenuController.mc.missionunlockSp;
        }
    }

    public void BtnSelect()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (WaveController.missions[mission].unlock == 1)
        {
            MenuController.currentMission = mission;
            MenuController.mode = 1;
            MenuController.mc.selectmissionEffect.transform.position = transform.position;
            MenuController.mc.missioninfoPanel.DisplayCampainMode();
        }
        else if (WaveController.missions[mission].unlock == 0)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MenuController.mc.DisplayWarningText(transform.position, "ĐÃ KHÓA");
            }
            else
            {
                MenuController.mc.DisplayWarningText(transform.position, "Locked");
            }
        }
        else if (WaveController.missions[mission].unlock == -1)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MenuController.mc.DisplayWarningText(transform.position, DataString.COMMINGSOONVN);
            }
            else
            {
                MenuController.mc.DisplayWarningText(transform.position, DataString.COMMINGSOON);
            }
        }
    }
}
