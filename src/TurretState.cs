/// <summary>
/// Three values, Idle (0), Pump (1) and Fire (2); Idle is the default.
/// </summary>
public enum TurretState
{
    Idle,
    Pump,
    Fire
}
