using System;

/// <summary>
/// A ship's mod slot. It takes a mod of its own slot type.
/// </summary>
[Serializable]
public class ModSlot
{
    public Modificator Mod;
    public SlotType Type;

    public ModSlot Clone()
    {
        ModSlot slot = new ModSlot();
        slot.Mod = Mod;
        slot.Type = Type;
        return slot;
    }

    public bool Fit(Modificator m)
    {
        return m != null && m.Type == Type;
    }
}
