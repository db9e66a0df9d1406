using UnityEngine;

/// <summary>
/// Weapon pointer of the HUD: marks which ship specials are charged. OnEnable is also called to
/// refresh it after a charge changes; DisableSpecial hides the marks while a special runs.
/// </summary>
public class UI_Pnl_Pointer : MonoBehaviour
{
    public static UI_Pnl_Pointer Instance;

    public GameObject Green;
    public GameObject Yellow;
    public GameObject Red;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    public void OnEnable()
    {
        Instance = this;
        bool free = !ShipContol.BonusUsed;
        if (Green) Green.SetActive(free && ShipContol.GreenActive > 0);
        if (Yellow) Yellow.SetActive(free && ShipContol.YellowActive > 0);
        if (Red) Red.SetActive(free && ShipContol.RedActive > 0);
    }

    public void DisableSpecial()
    {
        if (Green) Green.SetActive(false);
        if (Yellow) Yellow.SetActive(false);
        if (Red) Red.SetActive(false);
    }
}
