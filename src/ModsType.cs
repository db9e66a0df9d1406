/// <summary>
/// Mods by their place in GameDB.ModList: (int) of a value is its index there; None is no mod.
/// </summary>
public enum ModsType
{
    None = -1,
    RAILGUN_1,
    RAILGUN_2,
    BLASTER_1,
    BLASTER_2,
    LASER_1,
    LASER_2,
    SHIELD,
    SHIELD_1,
    SHIELD_2,
    ARMOR,
    SHIELD_BLASTER,
    ARMOR_LASER,
}
