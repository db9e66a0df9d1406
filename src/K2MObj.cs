using System;

/// <summary>
/// Crystals-for-coins offer: the coins given for the crystals paid.
/// </summary>
[Serializable]
public class K2MObj
{
    public int coins;
    public int crystals;
}
