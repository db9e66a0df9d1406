/// <summary>
/// Two values a wagon action can take: Activate and DeActivate.
/// </summary>
public enum WagonAction
{
    Activate,
    DeActivate
}
