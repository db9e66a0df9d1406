/// <summary>
/// What an achievement counts (see Achievement.Check).
/// </summary>
public enum AchievementType
{
    Tutorial,
    UnlockStage,
    DestroyEnemy,
    MileFly,
    CollectShip,
    InFacebook,
    InTwitter,
    CollectCoins,
    Die,
    Fan,
    CollectScores,
    WinStage,
    TimeBoost,
    Revive,
    AchiveList
}
