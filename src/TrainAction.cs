/// <summary>
/// Two values, Move (0) and Boss (1); a default field holds Move.
/// </summary>
public enum TrainAction
{
    Move,
    Boss
}
