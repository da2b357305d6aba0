/*
 * CreatList destroys the old buttons, instantiates one button per item under listRoot, then
 * refreshes the selection marks. Start also registers for the "FreashPartyBusSurface"
 * notification, which is named like the refresh method. The prefab's type decides whether the
 * car's current paint or its current wheel counts as chosen.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>Makes one ItemBuyButton per paint or tyre of the garage's car and marks the chosen one.</summary>
public class ItemListCtrl : MonoBehaviour
{
    public ItemBuyButton buttonPrefab;
    public Transform listRoot;
    public List<ItemBuyButton> buttons = new List<ItemBuyButton>();

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
    }

    public void CreatList(List<GDEItemData> items)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Destroy(buttons[i].gameObject);
        }
        buttons.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            ItemBuyButton button = Instantiate(buttonPrefab);
            // Buttons are named from the prefab's name plus a 1-based index.
            button.gameObject.name = buttonPrefab.name + (i + 1);
            button.transform.SetParent(listRoot, false);
            button.LoadData(items[i]);
            buttons.Add(button);
        }
        FreashPartyBusSurface(null);
    }

    void FreashPartyBusSurface(NotificationCenter.Notification note)
    {
        GDECarData car = FindObjectOfType<Garage>().GetNowCar();
        GDEItemData chosen = buttonPrefab.type == ItemBuyButton.ItemType.paint ? car.nowpaint : car.nowwheel;
        for (int i = 0; i < buttons.Count; i++)
        {
            // Locked items are skipped, so their flag is left as it was.
            if (buttons[i].data.isunlcok)
            {
                buttons[i].ToggleSelectFlag(buttons[i].data == chosen);
            }
        }
    }
}
