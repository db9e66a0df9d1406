using System;
using UnityEngine;

/// <summary>
/// The lab's forge. ActiveMod is the card of the mod being forged (its Mod.EndTime, in DateTime
/// ticks, is set); the forge selector draws its line from that card. When EndTime has passed the
/// forging ends: EndTime is cleared and the card leaves the forge.
/// </summary>
public class UI_Forge : MonoBehaviour
{
    public static UI_Mod ActiveMod;

    void Update()
    {
        if (!ActiveMod || ActiveMod.Mod.EndTime <= 0)
        {
            return;
        }
        if (DateTime.Now.Ticks >= ActiveMod.Mod.EndTime)
        {
            ActiveMod.Mod.EndTime = 0;
            ActiveMod.UpdateProgress();
            ActiveMod = null;
            GameEnvironment.Save();
        }
    }
}
