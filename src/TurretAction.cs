/// <summary>
/// Six values numbered 0 to 5 in declared order, Activate to Pause.
/// </summary>
public enum TurretAction
{
    Activate,
    DeActivate,
    StartBoss,
    StopBoss,
    StopBossCenter,
    Pause
}
