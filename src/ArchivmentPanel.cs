using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrollable list of achievements, one entry per WaveController.archis at the same index.
/// </summary>
public class ArchivmentPanel : MonoBehaviour
{
    public ScrollRect sr;
    public BouderArchivment bda;
    private BouderArchivment _bda;
    public GameObject Grid;

    public void InitArchivment()
    {
        for (int i = 0; i < WaveController.archis.Count; i++)
        {
            _bda = Instantiate(bda);
            _bda.index = i;
            _bda.transform.parent = Grid.transform;
            _bda.transform.localScale = new Vector2(1, 1);
            _bda.Display();
        }
    }
}
