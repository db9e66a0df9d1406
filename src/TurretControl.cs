using UnityEngine;

/// <summary>
/// Switches a boss's laser turrets: StartControl(idx) turns on the idx-th laser and the others off.
/// </summary>
public class TurretControl : MonoBehaviour
{
    public Turret[] Lasers;

    public void StartControl(int idx)
    {
        if (Lasers == null) return;
        for (int i = 0; i < Lasers.Length; i++)
            if (Lasers[i]) Lasers[i].enabled = (i == idx);
    }
}
