using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrollable list of achievements, one entry per WaveController.archis at the same index.
/// </summary>
public class ArchivmentPanel : MonoBehaviour
{
    public ScrollRect sr;
    public BouderArchivment ba;
    private BouderArchivment _ba;
    public GameObject Grid;

    public void InitArchivment()
    {
        for (int i = 0; i < WaveController.archis.Count; i++)
        {
            _ba = Instantiate(ba);
            _ba.index = i;
            _ba.transform.parent = Grid.transform;
            _ba.transform.localScale = new Vector2(1, 1);
            _ba.Display();
        }
    }
}
