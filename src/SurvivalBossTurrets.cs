using UnityEngine;

/// <summary>
/// A set of the survival boss's turrets: one Turrets prefab is mounted on each of the boss's pos
/// points with the boss's Rank, and handed to the set's timeline (tLine), which the boss drives.
/// </summary>
public class SurvivalBossTurrets : MonoBehaviour
{
    public GameObject[] Turrets;
    public TurretTimeLine tLine;
    [HideInInspector] public Transform[] pos;
    [HideInInspector] public int Rank;

    void Start()
    {
        if (pos == null || Turrets == null || Turrets.Length == 0) return;
        GameObject[] lst = new GameObject[pos.Length];
        for (int i = 0; i < pos.Length; i++)
        {
            GameObject go = Instantiate(Turrets[Mathf.Min(i, Turrets.Length - 1)], pos[i].position, pos[i].rotation);
            go.transform.parent = pos[i];
            foreach (Turret t in go.GetComponents<Turret>())
                t.Rank = Rank;
            lst[i] = go;
        }
        if (tLine)
        {
            // The turrets are already on their mounts.
            tLine.TPos = new Transform[0];
            tLine.Turrets = lst;
            tLine.MakeTurrets();
        }
    }
}
