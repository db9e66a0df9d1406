using UnityEngine;

/// <summary>
/// Loot of a special pickup or reward box: the mod it gives if the player lacks it, otherwise one
/// of the cores drawn by weight. ok marks the loot as taken.
/// </summary>
public class SpecialLoot : MonoBehaviour
{
    public ModsType Mod = ModsType.None;
    public CoreLoot[] Core;
    public bool ok;
}
