/*
 * Drives one support-skill card whose index points into WaveController.skillsupports, so index
 * must be set before Start reads it. Start fills the texts and puts the card in one of three
 * states: locked while the required mission is not passed, buyable while buy is 0, or owned with a
 * select toggle. Buy spends coin and marks the skill as bought. Select adds the index to, or
 * removes it from, the shared WaveController.skillsupportselected list, which holds at most three
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillSupportBouder : MonoBehaviour
{
    public Text infoSkillText;
    public Text unlockText;
    public Text nameText;
    public Text priceText;
    public GameObject lockImg;
    public GameObject btnBuy;
    public Image btnSelect;

    public int index;
    /// <summary>
    /// Ignored while the warning canvas shows. The lock image set by Start serves as the lock
    /// state, so a locked card only gives a warning.
    /// </summary>
    public void Buy()
    {
        if (!MenuController.mc.warningCanvas.activeSelf)
        {
            SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
            if (lockImg.activeSelf)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    MenuController.mc.DisplayWarningText(transform.position, DataString.UNLOCKWARNINGVN);
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, DataString.UNLOCKWARNING);
                }
            }
            else
            {
                // For example, with 1000 coin and a price of 250, 750 remains and buy becomes 1.
                // The skill is not selected, so the button shows the select sprite.
                if (DataString.coin >= WaveController.skillsupports[index].price)
                {
                    DataString.coin -= WaveController.skillsupports[index].price;
                    MenuController.mc.DisplayResources();
                    WaveController.skillsupports[index].buy = 1;
                    btnBuy.SetActive(false);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        btnSelect.sprite = WaveController.wc.selectVN;
                    }
                    else
                    {
                        btnSelect.sprite = WaveController.wc.selectSp;
                    }
                    btnSelect.gameObject.SetActive(true);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESSVN);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
                    }
                }
                else
                {
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGHVN);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGH);
                    }

                }
            }
        }     
    }
    /// <summary>
    /// Toggles this skill in the shared selection. An index already in the list is removed whatever
    /// the count. A new index is added only while fewer than three are chosen, and otherwise a
    /// warning shows and the list stays unchanged.
    /// </summary>
    public void Select()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (!WaveController.skillsupportselected.Contains(index))
        {
            if (WaveController.skillsupportselected.Count < 3)
            {
                WaveController.skillsupportselected.Add(index);
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    btnSelect.sprite = WaveController.wc.selectedVN;
                }
                else
                {
                    btnSelect.sprite = WaveController.wc.selectedSp;
                }
            }
            else
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    MenuController.mc.DisplayWarningText(transform.position, "BẠN CHỈ CÓ THỂ CHỌN 3 SKILL");
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, "YOU ONLY CAN SELECT 3 SKILL");
                }
            }
        }
        else
        {
            WaveController.skillsupportselected.Remove(index);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                btnSelect.sprite = WaveController.wc.selectVN;
            }
            else
            {
                btnSelect.sprite = WaveController.wc.selectSp;
            }
        }
    }

    public void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            unlockText.text = "QUA NHIỆM VỤ " + WaveController.skillsupports[index].levelunlock;
        }
        else
        {
            unlockText.text = "PASS MISSION " + WaveController.skillsupports[index].levelunlock;
        }
        infoSkillText.text = WaveController.skillsupports[index].des;
        nameText.text = WaveController.skillsupports[index].name;
        priceText.text = string.Empty + WaveController.skillsupports[index].price;
        if (WaveController.skillsupports[index].levelunlock <= DataString.missionpass)
        {
            lockImg.SetActive(false);
            // Selection is checked before the buy flag, so a selected index shows as selected
            // whatever its buy value is.
            if (WaveController.skillsupportselected.Contains(index))
            {
                btnBuy.SetActive(false);
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    btnSelect.sprite = WaveController.wc.selectedVN;
                }
                else
                {
                    btnSelect.sprite = WaveController.wc.selectedSp;
                }
                btnSelect.gameObject.SetActive(true);
            }
            else
            {
                if (WaveController.skillsupports[index].buy == 0)
                {
                    btnBuy.SetActive(true);
                    btnSelect.gameObject.SetActive(false);
                }
                else
                {
                    btnBuy.SetActive(false);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        btnSelect.sprite = WaveController.wc.selectVN;
                    }
                    else
                    {
                        btnSelect.sprite = WaveController.wc.selectSp;
                    }
                    btnSelect.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // A locked card still shows the buy button, and tapping it reaches the lock warning in
            // Buy.
            btnBuy.SetActive(true);
            btnSelect.gameObject.SetActive(false);
            lockImg.SetActive(true);
        }
    }
}
