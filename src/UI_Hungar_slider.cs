using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hangar's ship slider: Current is the ship shown, and the info panel shows its status and
/// the mods in its three slots.
/// </summary>
public class UI_Hungar_slider : MonoBehaviour
{
    public static UI_Hungar_slider Instance;

    public int Current;
    public GameObject[] InfoPanels;     // панель информации для каждого корабля
    public Text[] SlotNames;            // моды в трёх слотах показанного корабля

    int shown = -1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateInfoPanel(true);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Next()
    {
        if (Current < GameEnvironment.HShipStatus.Length - 1)
        {
            Current++;
            UpdateInfoPanel(false);
        }
    }

    public void Prev()
    {
        if (Current > 0)
        {
            Current--;
            UpdateInfoPanel(false);
        }
    }

    /// <summary>
    /// Refreshes the panel of the shown ship. Without force it does nothing while the same ship is
    /// still shown; force refreshes it after its status or mods changed.
    /// </summary>
    public void UpdateInfoPanel(bool force)
    {
        if (!force && shown == Current)
        {
            return;
        }
        shown = Current;
        if (InfoPanels != null)
        {
            for (int i = 0; i < InfoPanels.Length; i++)
            {
                if (InfoPanels[i])
                {
                    InfoPanels[i].SetActive(i == Current);
                }
            }
        }
        if (SlotNames != null)
        {
            for (int i = 0; i < SlotNames.Length && i < 3; i++)
            {
                ModSlot slot = GameEnvironment.ShipSlots[Current * 3 + i];
                if (SlotNames[i])
                {
                    SlotNames[i].text = (slot.Mod == null) ? string.Empty : slot.Mod.Name;
                }
            }
        }
    }
}
