/*
 * Builds the gem package list once from Chart_Shop_Jem. It clones resItem for each row into the
 * grid, keeps the clones by id and destroys the template. BringIn activates the list and refreshes
 * each item, and DissMiss hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShop_Jem : MonoBehaviour
{
    public GameObject resItem;
    public UIGrid uiGrid;

    Dictionary<int, UiShop_Jem_Item> mDicItems = new Dictionary<int, UiShop_Jem_Item>();
    bool mInilized = false;

    internal void Initlize()
    {
        if (!mInilized)
        {
            mInilized = true;
            resItem.SetActive(true);
            foreach (var item in Chart_Shop_Jem.dicData)
            {
                // Each clone gets its data and zero-padded name before the grid is repositioned.
                UiShop_Jem_Item uiItem = Instantiate(resItem, uiGrid.transform).GetComponent<UiShop_Jem_Item>();

                uiItem.SetInfo(item.Value);

                uiItem.ResetGameObjectNameForSort();

                // Add throws if two chart rows share an id.
                mDicItems.Add(item.Value.id, uiItem);
            }
            uiGrid.Reposition();

            Destroy(resItem);
        }
        // The list stays hidden until BringIn.
        gameObject.SetActive(false);
    }

    void UpdateDisplay()
    {
        foreach (var item in mDicItems)
        {
            item.Value.UpdateForBringIn();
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
