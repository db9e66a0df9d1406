using UnityEngine;

/// <summary>
/// The lab's forge. ActiveMod is the card of the mod being forged (its Mod.EndTime is set); the
/// forge selector draws its line from that card.
/// </summary>
public class UI_Forge : MonoBehaviour
{
    public static UI_Mod ActiveMod;
}
