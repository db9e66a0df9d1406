using UnityEngine;

/// <summary>
/// The ranks of the survival boss a turret prefab serves (MinRank..MaxRank).
/// </summary>
public class TurretRankChanger : MonoBehaviour
{
    public int MinRank;
    public int MaxRank;
}
