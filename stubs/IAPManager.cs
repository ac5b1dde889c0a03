// Stand-in for the billing plug-in (IAPManager, IAPItem). The store answers unpaid: only a test's
// own call sets Pays, and only then does a purchase succeed.
using System;
using System.Collections.Generic;

public class IAPItem
{
    public string productId;
    public string idGooglePlayStore;
    public string idAppleStore;
    public int productType;
}

public class IAPManager
{
    public static IAPManager instance = new IAPManager();

    /// <summary>Set by a test alone: the store takes the payment.</summary>
    public bool Pays;

    List<IAPItem> _items;
    readonly List<string> _bought = new List<string>();

    public void Init(List<IAPItem> items)
    {
        _items = items;
    }

    /// <summary>onTips before Init; onFail when unpaid or unknown; else onSuccess with the item.</summary>
    public void BuyProductID(string productId, Action<IAPItem> onSuccess, Action onFail, Action onTips)
    {
        if (_items == null)
        {
            onTips();
            return;
        }
        IAPItem item = _items.Find(i => i.productId == productId);
        if (!Pays || item == null)
        {
            onFail();
            return;
        }
        _bought.Add(productId);
        onSuccess(item);
    }

    public bool IsVip(string productId)
    {
        return _bought.Contains(productId);
    }
}
