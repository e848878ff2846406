/*
 * Drives the raid shop, which works like the regular shop but with zero-based tabs, items from
 * WaveController.allitemInShopRaid, and a raid point label refreshed on every open. InitAll fills
 * GridShopRaid once: entries 0 to 4 hold weapon kinds, 5 holds armor and 6 holds jewelry. Display
 * switches the top tabs, and ChangeTabWeapon switches the five weapon scroll views.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopRaidPanel : MonoBehaviour
{
    public List<Image> TabWeapon;
    public List<Sprite> weaponhighlightBtn,
        weaponnormalBtn;
    public List<Sprite> highlightBtn, normalBtn;
 

    public List<GameObject> TabShop;
    public List<ScrollRect> srs;
    public List<Image> btnTab;

    public ItemBouderInRaidShop ibis;
    public Text raidpointText;
    ItemBouderInRaidShop _ibis;
    public List<RectTransform> GridShopRaid;
    int currenttabweapon;

    /// <summary>
    /// Places each weapon cell by the first matching name fragment, so a name matching none stays
    /// without a grid. Cells for HAMMER, DB, CHAOS or INTERNAL items are created but hidden.
    /// </summary>
    void InitWeaponRaid()
    {

        for (int a = 0; a < WaveController.allitemInShopRaid[0].alliteminShops.Count; a++)
        {
            _ibis = Instantiate(ibis);
            _ibis.index = a;
            _ibis.indexlist = 0;
            _ibis.nameText.text = WaveController.allitemInShopRaid[0].alliteminShops[a].name;
            if (_ibis.nameText.text.Contains(DataString.FIST))
            {
                _ibis.transform.parent = GridShopRaid[0].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.SPEAR))
            {
                _ibis.transform.parent = GridShopRaid[1].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.SWORD))
            {
                _ibis.transform.parent = GridShopRaid[2].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.HAMMER))
            {
                _ibis.transform.parent = GridShopRaid[3].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.DB))
            {
                _ibis.transform.parent = GridShopRaid[4].transform;
            }
            // The scale is reset to 1 because reparenting keeps the world scale.
            _ibis.transform.localScale = new Vector2(1, 1);

            if (_ibis.nameText.text.Contains(DataString.HAMMER)
                || _ibis.nameText.text.Contains(DataString.DB)
                || _ibis.nameText.text.Contains(DataString.CHAOS)
                || _ibis.nameText.text.Contains(DataString.INTERNAL))
            {
                _ibis.gameObject.SetActive(false);
            }
        }
    }
    void InitArmorRaid()
    {

        for (int a = 0; a < WaveController.allitemInShopRaid[1].alliteminShops.Count; a++)
        {
            _ibis = Instantiate(ibis);
            _ibis.index = a;
            _ibis.indexlist = 1;
            _ibis.nameText.text = WaveController.allitemInShopRaid[1].alliteminShops[a].name;
            _ibis.transform.parent = GridShopRaid[5].transform;
            _ibis.transform.localScale = new Vector2(1, 1);
            if (_ibis.nameText.text.Contains(DataString.CHAOS)
                || _ibis.nameText.text.Contains(DataString.INTERNAL))
            {
                _ibis.gameObject.SetActive(false);
            }
        }
    }

    void InitJewelryRaid()
    {

        for (int a = 0; a < WaveController.allitemInShopRaid[2].alliteminShops.Count; a++)
        {
            _ibis = Instantiate(ibis);
            _ibis.index = a;
            _ibis.indexlist = 2;
            _ibis.nameText.text = WaveController.allitemInShopRaid[2].alliteminShops[a].name;
            _ibis.transform.parent = GridShopRaid[6].transform;
            _ibis.transform.localScale = new Vector2(1, 1);
            if (_ibis.nameText.text.Contains(DataString.CHAOS)
                || _ibis.nameText.text.Contains(DataString.INTERNAL))
            {
                _ibis.gameObject.SetActive(false);
            }
        }
    }

    public void InitAll()
    {
        InitJewelryRaid();
        InitArmorRaid();
        InitWeaponRaid();
    }
    /// <summary>
    /// Scroll views 0 to 4 belong to the weapon sub-tabs, and 5 and 6 are reset for the other tabs.
    /// Opening tab 0 always starts on weapon sub-tab 0.
    /// </summary>
    public void Display(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        TabShop[i].SetActive(true);
      
            btnTab[i].sprite = highlightBtn[i];
      
        for (int a = 0; a < TabShop.Count; a++)
        {
            if (a != i)
            {
                TabShop[a].SetActive(false);
               
                    btnTab[a].sprite = normalBtn[a];
              
            }
        }

        gameObject.SetActive(true);
        srs[i].horizontalNormalizedPosition = 0f;
        if (i == 0)
        {
            currenttabweapon = 0;
            ChangeTabWeapon(currenttabweapon);
        }
        else
        {
            srs[5].horizontalNormalizedPosition = 0f;
            srs[6].horizontalNormalizedPosition = 0f;
        }
        raidpointText.text = string.Empty + DataString.raidpoint;
    }

    /// <summary>
    /// Expects i from 0 to 4, using the same index for srs, TabWeapon and the sprite lists. For
    /// example, i = 2 shows srs[2], highlights TabWeapon[2], and hides views 0, 1, 3 and 4.
    /// </summary>
    public void ChangeTabWeapon(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        currenttabweapon = i;
        srs[i].gameObject.SetActive(true);
        TabWeapon[i].sprite = weaponhighlightBtn[i];
        for (int a = 0; a < 5; a++)
        {
            if (a != i)
            {
                srs[a].gameObject.SetActive(false);
                TabWeapon[a].sprite = weaponnormalBtn[a];
            }
        }
        srs[i].horizontalNormalizedPosition = 0f;
    }
}
