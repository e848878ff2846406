/*
 * Builds and drives the daily gift list. InitDailyGift creates one BouderDailyGift per entry of
 * WaveController.dailygifts and keeps them in bdgs in the same order, so bdgs[k] and dailygifts[k]
 * describe the same day. BtnGetReward uses DataString.currentday, which is 1-based, to pay that
 * day's gift, mark both entries and advance the day. OnEnable scrolls the list toward the current
 * day each time the panel opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DailyGiftPanel : MonoBehaviour {
    public List<BouderDailyGift> bdgs;
    public BouderDailyGift bdg;
    private BouderDailyGift _bdg;
    public ScrollRect sr;
    public GameObject Grid;
    /// <summary>
    /// The ranges overlap at 10 and 20, but the first matching branch wins, so day 10 scrolls to
    /// the top and day 20 to the middle. A day outside 1 to 28, such as 29 after the last claim,
    /// leaves the scroll position where it was.
    /// </summary>
    void OnEnable()
    {
        if (DataString.currentday >= 1 && DataString.currentday <= 10)
        {
            sr.verticalNormalizedPosition = 1;
        }
        else if (DataString.currentday >= 10 && DataString.currentday <= 20)
        {
            sr.verticalNormalizedPosition = 0.5f;
        }
        else if (DataString.currentday >= 20 && DataString.currentday <= 28)
        {
            sr.verticalNormalizedPosition = 0;
        }
    }
    public void InitDailyGift()
    {
        for (int i = 0; i < WaveController.dailygifts.Count; i++)
        {
            // Each call appends new instances. Labels show i + 1, so index 0 reads DAY 1.
            _bdg = Instantiate(bdg);
            _bdg.index = i;
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                _bdg.nameText.text = "Ngày " + (i + 1);
            }
            else
            {
                _bdg.nameText.text = "DAY " + (i + 1);
            }
            _bdg.numbergetText.text = "" + WaveController.dailygifts[i].numberreward;
            _bdg.transform.parent = Grid.transform;
            // Set after parenting, because assigning transform.parent keeps the world scale and
            // can leave a different local scale.
            _bdg.transform.localScale = new Vector2(1, 1);
            // Only coin and diamond pick an icon; any other reward name keeps the prefab's sprite.
            switch (WaveController.dailygifts[i].namereward)
            {
                case "coin":
                    _bdg.rewardisplayImg.sprite = MenuController.mc.resourcessp[0];
                    break;
                case "diamond":
                    _bdg.rewardisplayImg.sprite = MenuController.mc.resourcessp[1];
                    break;
            }
            bdgs.Add(_bdg);
        }
    }
  
    public void BtnGetReward()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // Clicks are ignored while a warning message is showing.
        if (!MenuController.mc.warningCanvas.gameObject.activeSelf)
        {
            // A reward is paid only if the cantakedailygift flag is set and today's gift is
            // unclaimed. The flag is tested first: it is 0 once day 28 is claimed, when currentday
            // is past the list.
            if (DataString.cantakedailygift== 1 && WaveController.dailygifts[DataString.currentday - 1].done == 0)
            {
            
                // Example: on day 3 this reads dailygifts[2], adds its numberreward to diamond or
                // coin, and marks bdgs[2]. A reward name other than these two is marked done with
                // nothing paid.
                switch (WaveController.dailygifts[DataString.currentday -1].namereward)
                {
                    case "diamond":
                        DataString.diamond += WaveController.dailygifts[DataString.currentday - 1].numberreward;
                        break;
                    case "coin":
                        DataString.coin += WaveController.dailygifts[DataString.currentday - 1].numberreward;
                        break;
                }
                WaveController.dailygifts[DataString.currentday - 1].done = 1;
                bdgs[DataString.currentday - 1].lockObj.SetActive(true);
                bdgs[DataString.currentday - 1].doneObj.SetActive(true);
                // After the last day, currentday goes past the list until ResetDailyGift sets it
                // back to 1.
                DataString.currentday++;
                // Next claim opens 1440 minutes (24 hours) from now.
                DateTimeUtils.GetInstance().PutDateTime(System.DateTime.Now.AddMinutes(1440), DataString.TIMEDAILY);

                MenuController.mc.DisplayResources();
                if(Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESSVN);
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
                }
                // Clearing the flag blocks a second claim until it is set to 1 again.
                DataString.cantakedailygift = 0;
                MenuController.mc.warningDailygift.SetActive(false);
            }
            else
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    MenuController.mc.DisplayWarningText(transform.position, DataString.NOGIFTVN);
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, DataString.NOGIFT);
                }
            }
        }
    }

}
