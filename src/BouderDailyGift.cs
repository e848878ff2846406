using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of DailyGiftPanel; shows itself claimed when its gift is done.
/// </summary>
public class BouderDailyGift : MonoBehaviour
{
    public int index;
    public Text nameText;
    public Text numbergetText;
    public Image rewardisplayImg;
    public GameObject lockObj;
    public GameObject doneObj;

    void OnEnable()
    {
        lockObj.SetActive(WaveController.dailygifts[index].done == 1);
        doneObj.SetActive(WaveController.dailygifts[index].done == 1);
    }
}
