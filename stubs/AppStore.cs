// Stand-in for the app store's billing: there is no store here, so every purchase is answered unpaid.
// Only a test's own call may set Pays.
using UnityEngine;

public static class AppStore
{
    public static bool Pays;

    public static bool Buy(string productId)
    {
        Debug.Log("App store: " + productId + (Pays ? " paid" : " not paid"));
        return Pays;
    }
}
