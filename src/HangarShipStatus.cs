/// <summary>
/// A hangar ship's state. Buy is 0, so a non-zero status means the player owns the ship.
/// </summary>
public enum HangarShipStatus
{
    Buy = 0,    // продаётся
    Equip,      // куплен, можно поставить
    Equiped,    // текущий корабль
    NotLock     // закрыт
}
