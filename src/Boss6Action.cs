/// <summary>
/// Eight values, numbered 0 to 7 in declared order, Idle last.
/// </summary>
public enum Boss6Action
{
    BolderDash,
    Laser1,
    Laser2,
    Laser3,
    Center1,
    Center2,
    Center3,
    Idle
}
