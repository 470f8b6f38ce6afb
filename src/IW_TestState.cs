using UnityEngine;

public partial class IW_Test : MonoBehaviour {

    /// <summary>
    /// All three flags start false, as C# fields default to it.
    /// </summary>
    private bool _canBuy;
    private bool _initializing;
    private bool _buying;
}
