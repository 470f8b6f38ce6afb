using UnityEngine;

public enum DM3D_ITEM
{
    DM3D_ITEM_SUPERBOMB
}

/// <summary>
/// The game's store calls. The store answers through the callback; nothing here grants an item.
/// </summary>
public class DM3D_Purchase
{
    // The store's product for each DM3D_ITEM, in the enum's order.
    private static string[] _products = new string[] { "dm3d_superbomb" };

    public static AM_INIT_ERROR Init(AM_Purchase.DeferredResultDelegate callback)
    {
        return AM_Purchase.Init(callback);
    }

    public static bool BuyItem(DM3D_ITEM item, AM_Purchase.DeferredResultDelegate callback)
    {
        return AM_Purchase.Buy(_products[(int)item], callback);
    }
}
