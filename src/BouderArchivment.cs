using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement entry: its progress, shown again each time the panel opens, and a get button
/// once it is reached.
/// </summary>
public class BouderArchivment : MonoBehaviour
{
    public int index;
    public Text numberText;
    public GameObject btnGet;

    void OnEnable()
    {
        Display();
    }

    public void Display()
    {
        numberText.text = WaveController.archis[index].numbercurrent + "/" + WaveController.archis[index].total;
        btnGet.SetActive(WaveController.archis[index].numbercurrent >= WaveController.archis[index].total && WaveController.archis[index].done == 0);
    }

    public void BtnGet()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        WaveController.archis[index].done = 1;
        MenuController.mc.CheckWarningArchivment();
        Display();
    }
}
