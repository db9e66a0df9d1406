using UnityEngine;

/// <summary>
/// An extra drop of a crate: with Chance percent, Count of Prefab are dropped where the crate was.
/// </summary>
public class Loot : MonoBehaviour
{
    public GameObject Prefab;
    public int Count = 1;
    [Range(0, 100)]
    public float Chance = 100;
    public float Radius = 0.5f;

    public void DropLoot()
    {
        if (!Prefab || Random.Range(0f, 100f) > Chance) return;
        for (int i = 0; i < Count; i++)
        {
            Vector2 r = Random.insideUnitCircle * Radius;
            Vector3 pos = transform.position + new Vector3(r.x, 0, r.y);
            pos.y = 0;
            Instantiate(Prefab, pos, Quaternion.identity);
        }
    }
}
