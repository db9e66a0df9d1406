/// <summary>
/// The mission tier a stage is played on: Easy is Mission1, Medium Mission2, Hard Mission3.
/// Saved as an int at the end of each stage's progress string.
/// </summary>
public enum ChallengeTabType
{
    Easy,
    Medium,
    Hard
}
