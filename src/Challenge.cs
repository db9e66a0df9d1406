/// <summary>
/// What a mission asks for. The order follows the mission id letters (MiniMission.EvalID):
/// A to M, then R, Y and N.
/// </summary>
public enum Challenge
{
    SpendCoins,         // A
    DestroyEnemy,       // B
    CollectCoins,       // C
    ReachDistance,      // D
    UseReviv,           // E
    CollectMod,         // F
    CollectGreen,       // G
    PlaySurvival,       // H
    DoCoreMod,          // I
    UseDistanceBust,    // J
    UseCoinsMagnet,     // K
    Die,                // L
    PlayAllert,         // M
    CollectRed,         // R
    CollectYellow,      // Y
    KillTheBoss         // N
}
