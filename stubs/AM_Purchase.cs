// Stand-in of the store plug-in. Like the device's store, it answers through the callback in a
// later frame. It answers unpaid: only a test's own call sets answersPaid.
using UnityEngine;

public enum AM_INIT_ERROR { AM_INIT_ERROR_NONE }

public class AM_Purchase
{
    public delegate void DeferredResultDelegate(bool result);

    public static bool answersPaid = false;

    public static AM_INIT_ERROR Init(DeferredResultDelegate callback)
    {
        Engine.later.Add(() => callback(true));
        return AM_INIT_ERROR.AM_INIT_ERROR_NONE;
    }

    /// <summary>True for a request made; the callback then says whether it was paid.</summary>
    public static bool Buy(string productId, DeferredResultDelegate callback)
    {
        bool paid = answersPaid;
        Engine.later.Add(() => callback(paid));
        return true;
    }
}
