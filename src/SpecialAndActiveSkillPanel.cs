/*
 * Shows the five active skills and the special ability of the chosen character, and lets the
 * player spend coins to raise a selected active skill's level. On enable, the five slot widgets
 * are mapped to that character's entries in the shared active skill table, the first slot is
 * selected, and its name, description and price are shown. The selected slot is kept in
 * asbcurrent, which the info, price and upgrade methods all read. ClickSpecialAbility moves the
 * selection marker but leaves asbcurrent unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SpecialAndActiveSkillPanel : MonoBehaviour
{
    public Text nameSkillText;
    public Text infoText;
    public Text priceText;
    public ActiveSkillBouder asbcurrent;
    public List<ActiveSkillBouder> asbs;
    public Image specialabiDisplay;
    public GameObject selectObj;
    public GameObject btnUpgrade;
    public GameObject levelupeffect;
    /// <summary>
    /// SetIndexForChil must run first, because DisplayInfo reads asbcurrent.index, which is only
    /// correct once the slots are remapped.
    /// </summary>
    private  void OnEnable()
    {
        SetIndexForChil();
        DisplayInfo();
    }
    public void SetIndexForChil()
    {
        // Each character owns five consecutive table entries, so slot i gets currentChar * 5 + i;
        // for character 2, slot 3 gets 13. A currentChar outside 0 to 4 keeps the indexes from the
        // previous call.
        switch (DataString.currentChar) {
            case 0:
                asbs[0].index = 0;
                asbs[1].index = 1;
                asbs[2].index = 2;
                asbs[3].index = 3;
                asbs[4].index = 4;
                break;

            case 1:
                asbs[0].index = 5;
                asbs[1].index = 6;
                asbs[2].index = 7;
                asbs[3].index = 8;
                asbs[4].index = 9;
                break;
            case 2:
                asbs[0].index = 10;
                asbs[1].index = 11;
                asbs[2].index = 12;
                asbs[3].index = 13;
                asbs[4].index = 14;
                break;
            case 3:
                asbs[0].index = 15;
                asbs[1].index = 16;
                asbs[2].index = 17;
                asbs[3].index = 18;
                asbs[4].index = 19;
                break;
            case 4:
                asbs[0].index = 20;
                asbs[1].index = 21;
                asbs[2].index = 22;
                asbs[3].index = 23;
                asbs[4].index = 24;
                break;
            default:break;
        }
        // Selection resets to the first slot every time the panel is set up.
        asbcurrent = asbs[0];
        selectObj.transform.position = asbs[0].transform.position;
        for (int i = 0; i < asbs.Count; i++)
        {
            asbs[i].Display();
            // Sprite i of this character's set goes to slot i, so icons follow the same order as
            // the table indexes.
            asbs[i].displayImg.sprite = WaveController.wc.activeSkillSps[DataString.currentChar].itemSprite[i];
        }


        specialabiDisplay.sprite=WaveController.wc.specialSps[DataString.currentChar];
       
    }
    public void DisplayInfo()
    {
        nameSkillText.text = WaveController.activeSkills[asbcurrent.index].name;
        infoText.text = WaveController.activeSkills[asbcurrent.index].des;
        selectObj.transform.position = asbcurrent.transform.position;
        DisplayPriceAgain();
    }
    public void DisplayPriceAgain()
    {
        // The price table is read at level - 1, so a level 1 skill shows element 0, the cost of
        // reaching level 2.
        priceText.text = "" + WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level - 1];
        // The button is hidden at level 3 and above, or while the skill's unlock level is above
        // the character's level.
        if (WaveController.activeSkills[asbcurrent.index].level >= 3 || WaveController.activeSkills[asbcurrent.index].levelunlock>WaveController.charinfos[DataString.currentChar].level)
        {
            MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.btnUpgrade.SetActive(false);
        }
        else
        {
            MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.btnUpgrade.SetActive(true);
        }
    }
    public void ClickSpecialAbility()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        selectObj.transform.position = specialabiDisplay.transform.position;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            infoText.text = DataString.SPECIALABIVN[DataString.currentChar];
        else
            infoText.text = DataString.SPECIALABI[DataString.currentChar];
        // The special ability has no upgrade here, so the button is hidden. asbcurrent keeps the
        // last active skill.
        btnUpgrade.SetActive(false);
    }
    public void Upgrade()
    {
        // Clicks do nothing while the warning canvas is showing.
        if (!MenuController.mc.warningCanvas.activeSelf)
        {
            SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
            if (WaveController.activeSkills[asbcurrent.index].level < 3)
            {
                // The cost is read before the level increment, so a skill at level 1 is charged
                // element 0 and then becomes level 2.
                if (DataString.coin >= WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level - 1])
                {
                    DataString.coin -= WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level - 1];
                    MenuController.mc.DisplayResources();
                    // Quest 2 is credited with the number of coins just spent.
                    MenuController.mc.DoDailyQuest(2, WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level - 1]);
                    WaveController.activeSkills[asbcurrent.index].level++;
                    // Runs after the increment, so it shows the next price and hides the button
                    // once level 3 is reached.
                    DisplayPriceAgain();
                    asbcurrent.Display();
                    levelupeffect.transform.position = selectObj.transform.position;
                    levelupeffect.SetActive(true);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                        MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESSVN);
                    else
                        MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
                }
                else
                {
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                        MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGHVN);
                    else
                        MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGH);
                }
            }
        }
        
        
    }
   
}
