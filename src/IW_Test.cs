/*
 * Tests the DM3D_Purchase flow on screen: Init starts initialization, and once its callback
 * succeeds a Buy Super Bomb button appears. Flags set by Init and Buy and cleared by their
 * callbacks pick what OnGUI draws each frame.
 */
using UnityEngine;

public partial class IW_Test : MonoBehaviour {

    public void OnGUI()
    {
        if (!_canBuy)
        {
            if (!_initializing)
            {
                if (GUI.Button(new Rect(10, 10, 300, 40), "Init"))
                {
                    Init();
                }
            }
            else
            {
                GUI.Label(new Rect(10, 210, 300, 40), "Initializing...");
            }
        }
        else
        {
            if (!_buying)
            {
                if (GUI.Button(new Rect(10, 10, 300, 40), "Buy Super Bomb"))
                {
                    Buy(DM3D_ITEM.DM3D_ITEM_SUPERBOMB);
                }
            }
            else
            {
                GUI.Label(new Rect(10, 210, 300, 40), "Buying...");
            }
        }

    }


    void Init()
    {
        _initializing = true;
        AM_INIT_ERROR result = (DM3D_Purchase.Init(new AM_Purchase.DeferredResultDelegate(InitCallback)));
        // A synchronous error means no callback is awaited, so the flag is reset here to bring the
        // Init button back.
        if (result != AM_INIT_ERROR.AM_INIT_ERROR_NONE)
        {
            _initializing = false;
        }
        Debug.Log(result);
    }


    void InitCallback(bool result)
    {
        if (result)
        {
            _canBuy = true;
        }
        // Cleared on failure too, so the Init button is offered again.
        _initializing = false;
    }


    void Buy(DM3D_ITEM item)
    {
        _buying = true;
        Debug.Log(DM3D_Purchase.BuyItem(item, new AM_Purchase.DeferredResultDelegate(BuyCallback)));
    }


    void BuyCallback(bool result)
    {
        _buying = false;
    }
}
