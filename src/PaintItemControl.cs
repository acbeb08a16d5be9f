/*
 * Supplies the shared CarItemControl logic with the current car's paint_list, tagged as paint
 * items, and Garage's current paint number as the chosen index.
 */
using System.Collections.Generic;

public class PaintItemControl : CarItemControl
{
    protected override List<GameDataEditor.GDEItemData> Items
    {
        get { return Garage.GetSington().GetNowCar().paint_list; }
    }

    protected override ItemBuyButton.ItemType Type
    {
        get { return ItemBuyButton.ItemType.paint; }
    }

    protected override int NowIndex
    {
        get { return Garage.GetSington().GetNowPaintNumber(); }
    }
}
