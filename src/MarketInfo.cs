/*
 * Serializable record holding an ID with coin and crystal amounts.
 */
using System;

[Serializable]
public class MarketInfo
{
    public string ID;
    public int Coins;
    public int Crystals;

    public MarketInfo()
    {
    }
}
