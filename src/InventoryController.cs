/*
 * Drives the inventory screen for the current hero. Inventory slot i always shows
 * WaveController.items[i], and the hero's three equip positions are read from
 * WaveController.liecs[DataString.currentChar].itemSelectedChar. Button handlers change that
 * shared data, such as equipping, selling, unlocking slots or switching hero. Each of them then
 * calls the Display* methods to redraw the slots, icons and stat totals from it. Two fields hold
 * the selection: currentSlot, which is an inventory index or -1 when an equipped item was picked,
 * and itemselectforChange. The upgrade, add-effect and info panels work on itemselectforChange.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InventoryController : MonoBehaviour
{
	/// <summary>
	/// Parallel to btnhilightSp and btnnormalSp by index; CheckHighLightBtn swaps the sprite at the
	/// same position in each list, so all three must have matching order and length.
	/// </summary>
	public List<Image> allBtn;

	public List<Sprite> btnhilightSp;

	public List<Sprite> btnnormalSp;

	public Image iteminfoImg;

	public Image bouderiteminfo;

	public Text damageiteminfoText;

	public Text hpiteminfoText;

	public Text crithititeminfoText;

	public Text critrateiteminfoText;

	public Text descriptioniteminfoText;

	public Text nameiteminfoText;

	/// <summary>
	/// Parallel to itemselectedImgs: position 0 is for types 0–4, 1 for type 5 and 2 for type 6,
	/// matching the itemSelectedChar positions used in BtnConfirmSelectItem.
	/// </summary>
	public List<Text> levelitemselectedTexts;

	public GameObject BouderBtn;

	public GameObject infoItemPanel;

	public Text damageText;

	public Text hpText;

	public Text crithitText;

	public Text critrateText;

	public Text nameCharText;

	public Text pageText;

	public SpecialAndActiveSkillPanel specialAndActiveSkillPanel;

	public GameObject inventoryPanel;

	/// <summary>
	/// The item the upgrade, add-effect and info buttons act on; it may point at an inventory entry
	/// or an equipped one, and is null when slot 0 is empty after a reset.
	/// </summary>
	public Item itemselectforChange;

	public List<GameObject> charDisplays;

	public Text descriptionText;

	public int numberSlotUnlock;

	/// <summary>
	/// Slot i displays WaveController.items[i]; OnEnable writes each slot's index, so the list
	/// order defines the inventory order.
	/// </summary>
	public List<InventorySlot> inventorySlots;

	public List<GameObject> pageItem;

	public List<Image> itemselectedImgs;

	public GameObject displayitemselectedImg;

	public GameObject displayitemneedselectImg;

	/// <summary>
	/// Index into both inventorySlots and WaveController.items, or -1 after ClickItemSelected to
	/// mark that an equipped item is selected instead of an inventory slot.
	/// </summary>
	public int currentSlot;

	public GameObject selectObj;

	public GameObject selectObjItemSelected;

	public GameObject unlockconfirmPanel;

	public GameObject sellconfirmPanel;

	public GameObject selectconfirmPanel;

	public UpgradeItemPanel upgradeItemPanel;

	public AddEffectItemPanel addeffectItemPanel;

	private int currentPage;

	public Image needsellImg;

	public GameObject sliderBouder;

	public Text coinreciveText;

	public Text numberneedsellText;

	/// <summary>
	/// Coins credited by BtnSellItem; it is set either by BtnShowPanelSell or by the slider
	/// handlers, so it must be current before the sell confirm is pressed.
	/// </summary>
	private int coinrecive;

	private int numberneedsell;

	public Slider slider;

	/// <summary>
	/// Recomputes the sale amount as count × unit price while the slider moves; for example 3 on
	/// the slider with pricesell 15 gives 45 coins.
	/// </summary>
	public void DragSlide()
	{
		numberneedsell = (int)slider.value;
		numberneedsellText.text = string.Empty + numberneedsell;
		coinrecive = numberneedsell * WaveController.items[currentSlot].pricesell;
		coinreciveText.text = string.Empty + coinrecive;
	}

	/// <summary>
	/// Runs the same calculation as DragSlide when the drag ends, so the final slider value is what
	/// BtnSellItem uses.
	/// </summary>
	public void EnDrag()
	{
		numberneedsell = (int)slider.value;
		numberneedsellText.text = string.Empty + numberneedsell;
		coinrecive = numberneedsell * WaveController.items[currentSlot].pricesell;
		coinreciveText.text = string.Empty + coinrecive;
	}

	private void OnEnable()
	{
		// Assigns each slot its own index and shows its lock overlay only when the index is at or
		// past the unlocked count; with 8 unlocked, slots 0–7 open and 8 onward stay locked.
		for (int i = 0; i < inventorySlots.Count; i++)
		{
			inventorySlots[i].index = i;
			if (i < DataString.numberslotUnblock)
			{
				inventorySlots[i].lockObj.SetActive(false);
			}
			else
			{
				inventorySlots[i].lockObj.SetActive(true);
			}
		}
		// Each opening resets the selection to the first slot and first page, so stale indices
		// from a previous session, which may point past a shrunk items list, are not reused.
		currentSlot = 0;
		currentPage = 0;
		if (WaveController.items.Count > 0)
		{
			selectObj.SetActive(true);
		}
		else
		{
			selectObj.SetActive(false);
		}
		// The selection marker is reparented to the slot so it moves with that slot's page when
		// pages are toggled.
		selectObj.transform.position = inventorySlots[0].transform.position;
		selectObj.transform.parent = inventorySlots[0].transform;
		// Redraw order: pages, slots, equipped icons, hero, stat totals and weapon effect, all
		// from the shared data for DataString.currentChar.
		DisplayPage();
		DisplayAllItem();
		DisplayItemSelected();
		DisplayChar();
		DisplayDetail();
		CheckItemEffect();
		CheckHighLightBtn(0);
		// haveitem was just set by DisplayAllItem, so this reflects whether items has at least one
		// entry.
		if (inventorySlots[0].haveitem == 1)
		{
			itemselectforChange = WaveController.items[0];
		}
		else
		{
			itemselectforChange = null;
		}
		selectObjItemSelected.SetActive(false);
		inventoryPanel.SetActive(true);
		BouderBtn.SetActive(true);
		nameCharText.gameObject.SetActive(true);
		specialAndActiveSkillPanel.gameObject.SetActive(false);
		// The first-open tutorial image is shown once; writing the flag to 1 stops it appearing on
		// later openings.
		if (PlayerPrefs.GetInt("tut1") == 0)
		{
			MenuController.mc.tutImgs[0].gameObject.SetActive(true);
			MenuController.mc.tutImgs[0].transform.GetChild(1).gameObject.SetActive(false);
			PlayerPrefs.SetInt("tut1", 1);
		}
	}

	/// <summary>
	/// Highlights button i and resets every other button to its normal sprite, so exactly one tab
	/// looks active.
	/// </summary>
	private void CheckHighLightBtn(int i)
	{
		allBtn[i].sprite = btnhilightSp[i];
		for (int j = 0; j < allBtn.Count; j++)
		{
			if (j != i)
			{
				allBtn[j].sprite = btnnormalSp[j];
			}
		}
	}

	/// <summary>
	/// Tab 0 shows the inventory panel; any other value shows the skill panel and highlights button
	/// 1.
	/// </summary>
	public void ChangeTab(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			CheckHighLightBtn(0);
			inventoryPanel.SetActive(true);
			specialAndActiveSkillPanel.gameObject.SetActive(false);
		}
		else
		{
			CheckHighLightBtn(1);
			inventoryPanel.SetActive(false);
			specialAndActiveSkillPanel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Paging is ignored while the upgrade or add-effect panel is open; i == 0 moves forward,
	/// anything else moves back, both wrapping, e.g. with 6 pages, forward from page 5 goes to 0
	/// and back from 0 goes to 5.
	/// </summary>
	public void BtnChangePage(int i)
	{
		if (!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
		{
			SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
			if (i == 0)
			{
				if (currentPage < pageItem.Count - 1)
				{
					currentPage++;
				}
				else
				{
					currentPage = 0;
				}
			}
			else if (currentPage > 0)
			{
				currentPage--;
			}
			else
			{
				currentPage = pageItem.Count - 1;
			}
			DisplayPage();
		}
	}

	/// <summary>
	/// Activates only the current page object; the label's total is the literal 6 and does not
	/// depend on pageItem.Count.
	/// </summary>
	private void DisplayPage()
	{
		pageItem[currentPage].SetActive(true);
		pageText.text = currentPage + 1 + "/6";
		for (int i = 0; i < pageItem.Count; i++)
		{
			if (i != currentPage)
			{
				pageItem[i].SetActive(false);
			}
		}
	}

	public void DisplayAllItem()
	{
		// Only unlocked slots are touched, and locked ones keep whatever they last showed. Items
		// fill slots from index 0 in list order, so removing an item shifts every later item left
		// one slot on the next redraw.
		for (int i = 0; i < DataString.numberslotUnblock; i++)
		{
			if (i < WaveController.items.Count)
			{
				inventorySlots[i].haveitem = 1;
				// The sprite is looked up by item type, then by the item's sprite index inside
				// that type's set.
				inventorySlots[i].itemImg.sprite = WaveController.wc.itemSprites[WaveController.items[i].type].itemSprite[WaveController.items[i].indexSprite];
				// Types below 7 show their level; other types show their stack count instead.
				if (WaveController.items[i].type < 7)
				{
					inventorySlots[i].numberText.text = "Lv." + WaveController.items[i].level;
				}
				else
				{
					inventorySlots[i].numberText.text = string.Empty + WaveController.items[i].number;
				}
				inventorySlots[i].itemImg.gameObject.SetActive(true);
			}
			else
			{
				inventorySlots[i].haveitem = 0;
				inventorySlots[i].itemImg.gameObject.SetActive(false);
				inventorySlots[i].itemImg.sprite = null;
			}
		}
	}

	/// <summary>
	/// Unlocks the next four slots, skipping indices past the end of inventorySlots, then adds 4 to
	/// the unlocked count and takes 29 diamonds; the caller must have checked the balance first.
	/// </summary>
	private void UnlockSlot()
	{
		for (int i = DataString.numberslotUnblock; i < DataString.numberslotUnblock + 4; i++)
		{
			if (i < inventorySlots.Count)
			{
				inventorySlots[i].lockObj.SetActive(false);
			}
		}
		DataString.numberslotUnblock += 4;
		DataString.diamond -= 29;
		if (Application.systemLanguage == SystemLanguage.Vietnamese)
		{
			MenuController.mc.DisplayWarningText(base.transform.position, DataString.SUCCESSVN);
		}
		else
		{
			MenuController.mc.DisplayWarningText(base.transform.position, DataString.SUCCESS);
		}
		MenuController.mc.DisplayResources();
	}

	/// <summary>
	/// Selecting an equipped item clears the inventory selection (currentSlot = -1), which later
	/// makes the equip and sell buttons refuse to act, while upgrade and info still work through
	/// itemselectforChange.
	/// </summary>
	public void ClickItemSelected(int index)
	{
		currentSlot = -1;
		selectObj.SetActive(false);
		selectObjItemSelected.transform.position = itemselectedImgs[index].transform.position;
		selectObjItemSelected.SetActive(true);
		itemselectforChange = WaveController.liecs[DataString.currentChar].itemSelectedChar[index];
	}

	/// <summary>
	/// The child at index 1 of the hero's display is shown only when the item in equip position 0
	/// has rare of 2 or more.
	/// </summary>
	public void CheckItemEffect()
	{
		MenuController.mc.CheckEffectItem();
		if (WaveController.liecs[DataString.currentChar].itemSelectedChar[0].rare >= 2)
		{
			charDisplays[DataString.currentChar].transform.GetChild(1).gameObject.SetActive(true);
		}
		else
		{
			charDisplays[DataString.currentChar].transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// i == 0 opens the upgrade panel only for a selected item of type below 7 and level below 12;
	/// any other i closes it and restores the hero name and button frame.
	/// </summary>
	public void BtnShowUpgradePanel(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			// Only one of the upgrade and add-effect panels may be open at a time, so a request is
			// dropped while either is showing.
			if (addeffectItemPanel.gameObject.activeSelf || upgradeItemPanel.gameObject.activeSelf)
			{
				return;
			}
			if (itemselectforChange != null)
			{
				if (itemselectforChange.type < 7)
				{
					if (itemselectforChange.level < 12)
					{
						upgradeItemPanel.Display();
						BouderBtn.SetActive(false);
						nameCharText.gameObject.SetActive(false);
						// The upgrade tutorial image is shown on the first opening only, as with
						// tut1 in OnEnable.
						if (PlayerPrefs.GetInt("tut3") == 0)
						{
							MenuController.mc.tutImgs[2].gameObject.SetActive(true);
							MenuController.mc.tutImgs[2].transform.GetChild(1).gameObject.SetActive(false);
							PlayerPrefs.SetInt("tut3", 1);
						}
					}
					else
					{
						MenuController.mc.DisplayWarningText(base.transform.position, DataString.MAXLEVEL);
					}
				}
				else if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.CANNOTUPGRADEVN);
				}
				else
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.CANNOTUPGRADE);
				}
			}
			else if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONEVN);
			}
			else
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONE);
			}
		}
		else
		{
			BouderBtn.SetActive(true);
			nameCharText.gameObject.SetActive(true);
			upgradeItemPanel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same flow as BtnShowUpgradePanel, but only items of type 4 or below may get an effect, and
	/// no level limit applies.
	/// </summary>
	public void BtnShowAddEffectPanel(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			if (addeffectItemPanel.gameObject.activeSelf || upgradeItemPanel.gameObject.activeSelf)
			{
				return;
			}
			if (itemselectforChange != null)
			{
				if (itemselectforChange.type <= 4)
				{
					BouderBtn.SetActive(false);
					addeffectItemPanel.Display();
					nameCharText.gameObject.SetActive(false);
				}
				else if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.CANNOTADDEFFECTVN);
				}
				else
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.CANNOTADDEFFECT);
				}
			}
			else if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONEVN);
			}
			else
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONE);
			}
		}
		else
		{
			BouderBtn.SetActive(true);
			nameCharText.gameObject.SetActive(true);
			addeffectItemPanel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Types below 7 are sold whole and removed from the list. Stack types lose numberneedsell
	/// units and are removed only when the count reaches exactly 0. The coin amount in coinrecive
	/// is then credited either way.
	/// </summary>
	public void BtnSellItem()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (WaveController.items[currentSlot].type < 7)
		{
			inventorySlots[currentSlot].haveitem = 0;
			inventorySlots[currentSlot].itemImg.sprite = null;
			inventorySlots[currentSlot].itemImg.gameObject.SetActive(false);
			WaveController.items.RemoveAt(currentSlot);
		}
		else if (WaveController.items[currentSlot].number >= numberneedsell)
		{
			WaveController.items[currentSlot].number -= numberneedsell;
			if (WaveController.items[currentSlot].number == 0)
			{
				inventorySlots[currentSlot].haveitem = 0;
				inventorySlots[currentSlot].itemImg.sprite = null;
				inventorySlots[currentSlot].itemImg.gameObject.SetActive(false);
				WaveController.items.RemoveAt(currentSlot);
			}
		}
		sellconfirmPanel.SetActive(false);
		// Redraw comes after RemoveAt, so the following items shift into the freed slot before the
		// selection resets to slot 0.
		DisplayAllItem();
		currentSlot = 0;
		selectObj.transform.position = inventorySlots[currentSlot].transform.position;
		selectObj.transform.parent = inventorySlots[currentSlot].transform;
		DataString.coin += coinrecive;
		MenuController.mc.DisplayResources();
		if (inventorySlots[currentSlot].haveitem == 1)
		{
			itemselectforChange = WaveController.items[currentSlot];
		}
		else
		{
			itemselectforChange = null;
		}
	}

	/// <summary>
	/// All three icons are hidden first, so a position with no matching item stays hidden. Each
	/// equipped item's type picks the icon: types 0–4 go to icon 0, 5 to icon 1 and 6 to icon 2.
	/// Entries whose type is -1 are skipped.
	/// </summary>
	public void DisplayItemSelected()
	{
		itemselectedImgs[0].gameObject.SetActive(false);
		itemselectedImgs[1].gameObject.SetActive(false);
		itemselectedImgs[2].gameObject.SetActive(false);
		for (int i = 0; i < WaveController.liecs[DataString.currentChar].itemSelectedChar.Count; i++)
		{
			if (WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type <= 4 && WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type != -1)
			{
				itemselectedImgs[0].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
				levelitemselectedTexts[0].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
				itemselectedImgs[0].gameObject.SetActive(true);
			}
			else if (WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type == 5 && WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type != -1)
			{
				itemselectedImgs[1].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
				levelitemselectedTexts[1].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
				itemselectedImgs[1].gameObject.SetActive(true);
			}
			else if (WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type == 6 && WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type != -1)
			{
				itemselectedImgs[2].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
				levelitemselectedTexts[2].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
				itemselectedImgs[2].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Equip request. It needs an inventory slot selected, no side panel open, a non-empty list and
	/// an item of type below 7. The item's type picks the equip position, and types 0–4 also need
	/// DataString.currentChar to equal the type. The confirm text depends on whether that
	/// position's icon is already showing, that is, replace or fresh equip.
	/// </summary>
	public void BtnShowConfirmSelectItem(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			if (currentSlot == -1)
			{
				return;
			}
			if (!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
			{
				if (WaveController.items.Count > 0)
				{
					if (inventorySlots[currentSlot].haveitem == 0 || WaveController.items[currentSlot].type < 7)
					{
						if (inventorySlots[currentSlot].haveitem == 1)
						{
							if (WaveController.items[currentSlot].type <= 4 && DataString.currentChar == WaveController.items[currentSlot].type)
							{
								// When the position is occupied, the dialog shows the current
								// equipped icon beside the new item; otherwise only the new item's
								// icon is placed in displayitemselectedImg.
								if (itemselectedImgs[0].gameObject.activeSelf)
								{
									if (Application.systemLanguage == SystemLanguage.Vietnamese)
									{
										descriptionText.text = DataString.CONFIRMCHANGEEQUIPVN;
									}
									else
									{
										descriptionText.text = DataString.CONFIRMCHANGEEQUIP;
									}
									displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = itemselectedImgs[0].sprite;
									displayitemneedselectImg.gameObject.SetActive(true);
								}
								else
								{
									if (Application.systemLanguage == SystemLanguage.Vietnamese)
									{
										descriptionText.text = DataString.CONFIRMEQUIPVN;
									}
									else
									{
										descriptionText.text = DataString.CONFIRMEQUIP;
									}
									displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
									displayitemneedselectImg.gameObject.SetActive(false);
								}
								selectconfirmPanel.SetActive(true);
							}
							else if (WaveController.items[currentSlot].type <= 4 && DataString.currentChar != WaveController.items[currentSlot].type)
							{
								if (Application.systemLanguage == SystemLanguage.Vietnamese)
								{
									MenuController.mc.DisplayWarningText(base.transform.position, DataString.EQUIPWRONGCHARVN);
								}
								else
								{
									MenuController.mc.DisplayWarningText(base.transform.position, DataString.EQUIPWRONGCHAR);
								}
							}
							else if (WaveController.items[currentSlot].type == 5)
							{
								if (itemselectedImgs[1].gameObject.activeSelf)
								{
									if (Application.systemLanguage == SystemLanguage.Vietnamese)
									{
										descriptionText.text = DataString.CONFIRMCHANGEEQUIPVN;
									}
									else
									{
										descriptionText.text = DataString.CONFIRMCHANGEEQUIP;
									}
									displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = itemselectedImgs[1].sprite;
									displayitemneedselectImg.gameObject.SetActive(true);
								}
								else
								{
									if (Application.systemLanguage == SystemLanguage.Vietnamese)
									{
										descriptionText.text = DataString.CONFIRMEQUIPVN;
									}
									else
									{
										descriptionText.text = DataString.CONFIRMEQUIP;
									}
									displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
									displayitemneedselectImg.gameObject.SetActive(false);
								}
								selectconfirmPanel.SetActive(true);
							}
							else if (WaveController.items[MenuController.mc.InventoryPanel.currentSlot].type == 6)
							{
								if (itemselectedImgs[2].gameObject.activeSelf)
								{
									if (Application.systemLanguage == SystemLanguage.Vietnamese)
									{
										descriptionText.text = DataString.CONFIRMCHANGEEQUIPVN;
									}
									else
									{
										descriptionText.text = DataString.CONFIRMCHANGEEQUIP;
									}
									displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = itemselectedImgs[2].sprite;
									displayitemneedselectImg.gameObject.SetActive(true);
								}
								else
								{
									if (Application.systemLanguage == SystemLanguage.Vietnamese)
									{
										descriptionText.text = DataString.CONFIRMEQUIPVN;
									}
									else
									{
										descriptionText.text = DataString.CONFIRMEQUIP;
									}
									displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
									displayitemneedselectImg.gameObject.SetActive(false);
								}
								selectconfirmPanel.SetActive(true);
							}
							displayitemneedselectImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
							displayitemselectedImg.gameObject.SetActive(true);
						}
						else if (Application.systemLanguage == SystemLanguage.Vietnamese)
						{
							MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONEVN);
						}
						else
						{
							MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONE);
						}
					}
					else if (Application.systemLanguage == SystemLanguage.Vietnamese)
					{
						MenuController.mc.DisplayWarningText(base.transform.position, DataString.CANNOTEQUIPVN);
					}
					else
					{
						MenuController.mc.DisplayWarningText(base.transform.position, DataString.CANNOTEQUIP);
					}
				}
				else if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONEVN);
				}
				else
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONE);
				}
			}
			else if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.WARNINGNOITEMVN);
			}
			else
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.WARNINGNOITEM);
			}
		}
		else
		{
			selectconfirmPanel.SetActive(false);
		}
	}

	/// <summary>
	/// The item's type picks the hero's equip position: 5 goes to position 1, 6 to position 2 and
	/// every other type to position 0. The assignment replaces the previous entry, which is not put
	/// back into items here. The item is then removed from the inventory list.
	/// </summary>
	public void BtnConfirmSelectItem()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		switch (WaveController.items[currentSlot].type)
		{
		case 5:
			WaveController.liecs[DataString.currentChar].itemSelectedChar[1] = WaveController.items[currentSlot];
			break;
		case 6:
			WaveController.liecs[DataString.currentChar].itemSelectedChar[2] = WaveController.items[currentSlot];
			break;
		default:
			WaveController.liecs[DataString.currentChar].itemSelectedChar[0] = WaveController.items[currentSlot];
			break;
		}
		inventorySlots[currentSlot].haveitem = 0;
		inventorySlots[currentSlot].itemImg.sprite = null;
		inventorySlots[currentSlot].itemImg.gameObject.SetActive(false);
		selectconfirmPanel.SetActive(false);
		WaveController.items.RemoveAt(currentSlot);
		// Totals, slots, icons and effect are redrawn after the removal so they read the new
		// equipment and the shifted list.
		DisplayDetail();
		DisplayAllItem();
		DisplayItemSelected();
		CheckItemEffect();
		// Selection returns to slot 0 because the old index now holds a different item or none.
		currentSlot = 0;
		selectObj.transform.position = inventorySlots[currentSlot].transform.position;
		selectObj.transform.parent = inventorySlots[currentSlot].transform;
		if (inventorySlots[currentSlot].haveitem == 1)
		{
			itemselectforChange = WaveController.items[currentSlot];
		}
		else
		{
			itemselectforChange = null;
		}
	}

	/// <summary>
	/// Prepares the sell dialog for the selected inventory slot. An equipped-item selection (-1) is
	/// refused with a warning, and so is an open side panel.
	/// </summary>
	public void BtnShowPanelSell(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			if (currentSlot == -1)
			{
				if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONEVN);
				}
				else
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONE);
				}
				return;
			}
			if (!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
			{
				if (WaveController.items.Count > 0)
				{
					if (inventorySlots[currentSlot].haveitem == 1)
					{
						if (WaveController.items[currentSlot].type < 7)
						{
							// Whole items sell for pricesell × level × rare, e.g. 10 × 3 × 2 = 60
							// coins, and the quantity slider is hidden.
							coinrecive = WaveController.items[currentSlot].pricesell * WaveController.items[currentSlot].level * WaveController.items[currentSlot].rare;
							coinreciveText.text = string.Empty + coinrecive;
							sliderBouder.SetActive(false);
						}
						else
						{
							// Stack items get a slider from 1 to the stack count, starting at 1,
							// so the initial price is one unit's pricesell until the slider is
							// moved.
							slider.maxValue = WaveController.items[currentSlot].number;
							slider.value = (slider.minValue = 1f);
							coinrecive = WaveController.items[currentSlot].pricesell;
							coinreciveText.text = string.Empty + coinrecive;
							numberneedsell = 1;
							numberneedsellText.text = string.Empty + numberneedsell;
							sliderBouder.SetActive(true);
						}
						needsellImg.sprite = inventorySlots[currentSlot].itemImg.sprite;
						sellconfirmPanel.SetActive(true);
					}
					else
					{
						if (Application.systemLanguage == SystemLanguage.Vietnamese)
						{
							MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONEVN);
							return;
						}
						MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONE);
					}
				}
				else if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.WARNINGNOITEMVN);
				}
				else
				{
					MenuController.mc.DisplayWarningText(base.transform.position, DataString.WARNINGNOITEM);
				}
			}
		}
		else
		{
			sellconfirmPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Unlocking proceeds only with at least 29 diamonds; with fewer, nothing changes and the
	/// confirm panel stays open.
	/// </summary>
	public void BtnConfirmUnlock(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			if (DataString.diamond >= 29)
			{
				UnlockSlot();
				unlockconfirmPanel.SetActive(false);
			}
		}
		else
		{
			unlockconfirmPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the shop on tab 0 and deactivates this screen, which runs OnDisable; it is refused
	/// while a side panel is open.
	/// </summary>
	public void BtnShowShop()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
		{
			MenuController.mc.ShopPanel.Display(0);
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Totals add fixed shares of equipped stats to the hero's base, using integer division after
	/// truncating each item stat. Damage adds 80% of position 0, e.g. base 100 and item 55 gives
	/// 100 + 4400 / 100 = 144. HP adds half of position 1. Both crit values add 50% of position 0
	/// plus 20% of positions 1 and 2.
	/// </summary>
	public void DisplayDetail()
	{
		damageText.text = string.Empty + (int)(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100);
		hpText.text = string.Empty + (int)(WaveController.charinfos[DataString.currentChar].hp + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].HP / 2);
		crithitText.text = (int)(WaveController.charinfos[DataString.currentChar].crithit + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].crithit * 50 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].crithit * 20 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[2].crithit * 20 / 100) + "%";
		critrateText.text = (int)(WaveController.charinfos[DataString.currentChar].critrate + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].critrate * 50 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].critrate * 20 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[2].critrate * 20 / 100) + "%";
	}

	/// <summary>
	/// Hides every hero display except the current one, then shows it and sets the name label to
	/// "name Lv.level" from charinfos.
	/// </summary>
	private void DisplayChar()
	{
		for (int i = 0; i < charDisplays.Count; i++)
		{
			if (i != DataString.currentChar)
			{
				charDisplays[i].SetActive(false);
			}
		}
		nameCharText.text = WaveController.charinfos[DataString.currentChar].name + " Lv." + WaveController.charinfos[DataString.currentChar].level;
		charDisplays[DataString.currentChar].SetActive(true);
	}

	/// <summary>
	/// Side panels are closed whenever this screen hides, because many buttons refuse to act while
	/// either is active and would stay blocked on the next opening.
	/// </summary>
	private void OnDisable()
	{
		addeffectItemPanel.gameObject.SetActive(false);
		upgradeItemPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Cycles DataString.currentChar through the heroes, wrapping at both ends, and redraws the
	/// hero display, the equip icons, the totals and the weapon effect for that hero.
	/// </summary>
	public void BtnChangeChar(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			// With 4 heroes, forward from index 3 wraps to 0 and back from 0 wraps to 3; the hero
			// count is charDisplays.Count.
			if (DataString.currentChar < charDisplays.Count - 1)
			{
				DataString.currentChar++;
			}
			else
			{
				DataString.currentChar = 0;
			}
		}
		else if (DataString.currentChar > 0)
		{
			DataString.currentChar--;
		}
		else
		{
			DataString.currentChar = charDisplays.Count - 1;
		}
		DisplayChar();
		DisplayItemSelected();
		DisplayDetail();
		CheckItemEffect();
	}

	/// <summary>
	/// Shows the info panel for itemselectforChange. Types 0–4 show damage and crit, type 5 shows
	/// HP and crit, and type 6 shows crit only. Other types show a description text instead, and
	/// the frame is recentred to x = 0 from -117.
	/// </summary>
	public void BtnShowInfoItem(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (i == 0)
		{
			if (addeffectItemPanel.gameObject.activeSelf || upgradeItemPanel.gameObject.activeSelf)
			{
				return;
			}
			if (itemselectforChange != null)
			{
				if (itemselectforChange.type <= 4)
				{
					damageiteminfoText.gameObject.SetActive(true);
					hpiteminfoText.gameObject.SetActive(false);
					crithititeminfoText.gameObject.SetActive(true);
					critrateiteminfoText.gameObject.SetActive(true);
					descriptioniteminfoText.gameObject.SetActive(false);
					bouderiteminfo.rectTransform.localPosition = new Vector2(-117f, bouderiteminfo.rectTransform.localPosition.y);
				}
				else if (itemselectforChange.type == 5)
				{
					damageiteminfoText.gameObject.SetActive(false);
					hpiteminfoText.gameObject.SetActive(true);
					crithititeminfoText.gameObject.SetActive(true);
					critrateiteminfoText.gameObject.SetActive(true);
					descriptioniteminfoText.gameObject.SetActive(false);
					bouderiteminfo.rectTransform.localPosition = new Vector2(-117f, bouderiteminfo.rectTransform.localPosition.y);
				}
				else if (itemselectforChange.type == 6)
				{
					damageiteminfoText.gameObject.SetActive(false);
					hpiteminfoText.gameObject.SetActive(false);
					crithititeminfoText.gameObject.SetActive(true);
					critrateiteminfoText.gameObject.SetActive(true);
					descriptioniteminfoText.gameObject.SetActive(false);
					bouderiteminfo.rectTransform.localPosition = new Vector2(-117f, bouderiteminfo.rectTransform.localPosition.y);
				}
				else
				{
					damageiteminfoText.gameObject.SetActive(false);
					hpiteminfoText.gameObject.SetActive(false);
					crithititeminfoText.gameObject.SetActive(false);
					critrateiteminfoText.gameObject.SetActive(false);
					bouderiteminfo.rectTransform.localPosition = new Vector2(0f, bouderiteminfo.rectTransform.localPosition.y);
					// Types outside 7–9 among these keep whatever description text was last set.
					if (itemselectforChange.type == 7)
					{
						descriptioniteminfoText.text = "You can use Material to upgrade level of your equipment";
					}
					else if (itemselectforChange.type == 8)
					{
						descriptioniteminfoText.text = "You can use Scroll to add effect into your equipment";
					}
					else if (itemselectforChange.type == 9)
					{
						descriptioniteminfoText.text = "You can use Gem to upgrade rare of your equipment";
					}
					descriptioniteminfoText.gameObject.SetActive(true);
				}
				// All four stat texts are filled for every type; hidden ones simply are not
				// visible.
				damageiteminfoText.text = string.Empty + (int)itemselectforChange.damage;
				hpiteminfoText.text = string.Empty + (int)itemselectforChange.HP;
				crithititeminfoText.text = (int)itemselectforChange.crithit + "%";
				critrateiteminfoText.text = (int)itemselectforChange.critrate + "%";
				iteminfoImg.sprite = WaveController.wc.itemSprites[itemselectforChange.type].itemSprite[itemselectforChange.indexSprite];
				nameiteminfoText.text = itemselectforChange.name;
				infoItemPanel.SetActive(true);
			}
			else if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONEVN);
			}
			else
			{
				MenuController.mc.DisplayWarningText(base.transform.position, DataString.SELECTONE);
			}
		}
		else
		{
			infoItemPanel.SetActive(false);
		}
	}
}
