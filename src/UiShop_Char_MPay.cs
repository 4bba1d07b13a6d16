/*
 * Holds one character list of the shop. Initlize builds it once by cloning resItem into the grid
 * for each chart character that passes the category test, setting each item's data and sort name,
 * then repositioning the grid and destroying the template. BringIn shows the panel and refreshes
 * all items, and DissMiss hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShop_Char_MPay : MonoBehaviour
{
    Dictionary<int, UiShop_Char_Item> mDicItems = new Dictionary<int, UiShop_Char_Item>();
    bool mInilized = false;

    public GameObject resItem;
    public UIGrid uiGrid;

    internal void Initlize(eItemCategory _category)
    {
        if (!mInilized)
        {
            mInilized = true;
            resItem.SetActive(true);
            foreach (var item in Chart_Character.dicData)
            {
                // With MPay, the non-jem characters are kept. With Gem, the jem characters are
                // kept.
                if ((_category == eItemCategory.Gem && item.Value.IsJemCharacter()) ||
                    (_category == eItemCategory.MPay && !item.Value.IsJemCharacter()))
                {
                    UiShop_Char_Item uiItem = Instantiate(resItem, uiGrid.transform).GetComponent<UiShop_Char_Item>();
                    uiItem.Initlize();

                    uiItem.SetInfo(item.Value);

                    uiItem.ResetGameObjectNameForSort();

                    // Add throws on a repeated character id.
                    mDicItems.Add(item.Value.id, uiItem);
                }
            }
            uiGrid.Reposition();

            Destroy(resItem);
        }
        // Leaves the panel hidden after every call, including calls after the first.
        gameObject.SetActive(false);
    }

    internal void UpdateDisplay()
    {
        foreach (var item in mDicItems)
        {
            item.Value.UpdateDisplay();
        }
    }

    internal void BringIn()
    {
        gameObject.SetActive(true);
        UpdateDisplay();
    }

    internal void DissMiss()
    {
        gameObject.SetActive(false);
    }
}
