/*
 * Supplies the shared CarItemControl logic with the current car's wheel_list, tagged as wheel
 * items, and Garage's current wheel number as the chosen index.
 */
using System.Collections.Generic;

public class WheelItemControl : CarItemControl
{
    protected override List<GameDataEditor.GDEItemData> Items
    {
        get { return Garage.GetSington().GetNowCar().wheel_list; }
    }

    protected override ItemBuyButton.ItemType Type
    {
        get { return ItemBuyButton.ItemType.wheel; }
    }

    protected override int NowIndex
    {
        get { return Garage.GetSington().GetNowWheelNumber(); }
    }
}
