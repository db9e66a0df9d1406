/// <summary>
/// OneTime missions must be done within a single run; AllTime missions add up over runs.
/// </summary>
public enum ChallengeType
{
    OneTime,
    AllTime
}
