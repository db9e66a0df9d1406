/*
 * Serializable pairing of a rank number with its chevron sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class RankInfo
{
    public int Rank;
    public Sprite Shevron;

    public RankInfo()
    {
    }
}
