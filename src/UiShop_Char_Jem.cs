/*
 * Builds and shows one character list of the shop. UiShop calls Initlize once. It clones the
 * resItem template into the grid for every chart character that matches the category, names each
 * clone for sorting, repositions the grid and destroys the template. BringIn activates the panel
 * and refreshes every item, and DissMiss only hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShop_Char_Jem : MonoBehaviour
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
            // Activating the template first makes every clone start active.
            resItem.SetActive(true);
            foreach (var item in Chart_Character.dicData)
            {
                if ((_category == eItemCategory.Gem && item.Value.IsJemCharacter()) ||
                    (_category == eItemCategory.MPay && !item.Value.IsJemCharacter()))
                {
                    UiShop_Char_Item uiItem = Instantiate(resItem, uiGrid.transform).GetComponent<UiShop_Char_Item>();
                    uiItem.Initlize();

                    uiItem.SetInfo(item.Value);

                    uiItem.ResetGameObjectNameForSort();

                    // Keyed by character id. Add throws if two rows share an id.
                    mDicItems.Add(item.Value.id, uiItem);
                }
            }
            uiGrid.Reposition();

            Destroy(resItem);
        }
        // Runs on every call, so the panel always ends hidden until BringIn.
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
