/// <summary>
/// Five values, Black (0) through AllCollor (4), numbered in declared order.
/// </summary>
public enum ColorBall
{
    Black,
    Green,
    Yellow,
    Red,
    AllCollor
}
