/// <summary>
/// Kind of core; its number indexes GameDB.CoreList and BoxTrophy.CorePref. The fourth is the rare
/// core the loot box gives.
/// </summary>
public enum CoreType
{
    Common,
    Uncommon,
    Special,
    Rare
}
