using System;

/// <summary>
/// One core a loot can drop; Proc is its weight in BoxTrophy.DropLoot.
/// </summary>
[Serializable]
public class CoreLoot
{
    public CoreType Type;
    public int Proc;
}
