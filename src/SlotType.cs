/// <summary>
/// Shape of a mod and of the ship slots that take it; the order matches UI_Mod.SlotTypeLst.
/// </summary>
public enum SlotType
{
    Triangle,
    Quad,
    Romb,
    Circle
}
