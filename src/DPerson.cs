/// <summary>
/// Who speaks a dialog replica; picks the portrait in UI_ShowDialog.
/// </summary>
public enum DPerson
{
    Commander,
    Helper,
    HelperGood,
    HelperBad,
    Brain,
    Gate,
    Frend       // напарник: девушка для героя, парень для героини
}
