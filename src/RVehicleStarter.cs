using UnityEngine;

/// <summary>
/// Race-scene script that holds the on-screen driving controls, which LevelComplete hides.
/// </summary>
public class RVehicleStarter : MonoBehaviour
{
    public static RVehicleStarter obj;
    public GameObject mobilecontrols;

    void Awake()
    {
        obj = this;
    }
}
