using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement entry: its progress, shown again each time the panel opens.
/// </summary>
public class BouderArchivment : MonoBehaviour
{
    public int index;
    public Text numberText;

    void OnEnable()
    {
        Display();
    }

    public void Display()
    {
        numberText.text = WaveController.archis[index].numbercurrent + "/" + WaveController.archis[index].total;
    }
}
