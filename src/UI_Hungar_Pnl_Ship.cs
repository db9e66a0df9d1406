/*
 * Each panel mirrors one entry, idx, of the shared GameEnvironment.HShipStatus array. Start reads
 * that entry, and SetStatus shows only the marker object that matches it. Equip rewrites the array
 * so that exactly one ship is Equiped, loads that ship as GameEnvironment.CurrentShip with its
 * mods, and saves. It then makes every panel in the scene reread its own entry and refreshes the
 * slider's info panel if one exists.
 */
using UnityEngine;

/// <summary>
/// A hangar ship panel: shows the state of ship idx (for sale, owned, flown, locked). Equip makes
/// an owned ship the current one.
/// </summary>
public class UI_Hungar_Pnl_Ship : MonoBehaviour
{
    public int idx;
    public HangarShipStatus Status;

    public GameObject BuyObj;
    public GameObject EquipObj;
    public GameObject EquipedObj;
    public GameObject LockObj;

    void Start()
    {
        SetStatus(GameEnvironment.HShipStatus[idx]);
    }

    public void SetStatus(HangarShipStatus status)
    {
        Status = status;
        // Each marker is optional; a missing one is skipped while the others still follow status.
        if (BuyObj)
        {
            BuyObj.SetActive(status == HangarShipStatus.Buy);
        }
        if (EquipObj)
        {
            EquipObj.SetActive(status == HangarShipStatus.Equip);
        }
        if (EquipedObj)
        {
            EquipedObj.SetActive(status == HangarShipStatus.Equiped);
        }
        if (LockObj)
        {
            LockObj.SetActive(status == HangarShipStatus.NotLock);
        }
    }

    public void Equip()
    {
        // Any status other than Equip returns here, so nothing is changed, saved or redrawn.
        if (GameEnvironment.HShipStatus[idx] != HangarShipStatus.Equip)
        {
            return;
        }
        // Demotes every Equiped entry first, so this ship is the only Equiped one afterwards.
        for (int i = 0; i < GameEnvironment.HShipStatus.Length; i++)
        {
            if (GameEnvironment.HShipStatus[i] == HangarShipStatus.Equiped)
            {
                GameEnvironment.HShipStatus[i] = HangarShipStatus.Equip;
            }
        }
        GameEnvironment.HShipStatus[idx] = HangarShipStatus.Equiped;
        GameEnvironment.CurrentShip = (GameObject)Resources.Load(GameEnvironment.DataBase.StartShip[idx]);
        GameEnvironment.AddModsForShip(GameEnvironment.CurrentShip, idx);
        GameEnvironment.Save();

        // Panels keep their own Status copy, so each one, this one included, must reread the array
        // after the change.
        UI_Hungar_Pnl_Ship[] ships = FindObjectsOfType<UI_Hungar_Pnl_Ship>();
        foreach (var item in ships)
        {
            item.SetStatus(GameEnvironment.HShipStatus[item.idx]);
        }
        if (UI_Hungar_slider.Instance)
        {
            UI_Hungar_slider.Instance.UpdateInfoPanel(true);
        }
    }
}
