/// <summary>
/// How the player steers the ship. Saved as an int (GameEnvironment.Save), so Relative, the
/// default of a new player, is 0 and a save without the key loads as Relative.
/// </summary>
public enum ShipControlType
{
    Relative,   // корабль двигается за смещением пальца
    Touch,      // корабль летит к точке касания
    Non         // управление отключено
}
