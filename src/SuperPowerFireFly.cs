using UnityEngine;

/// <summary>
/// The third special's weapon: every Time seconds each enemy on screen takes Damage, with ArtOfHit
/// on it.
/// </summary>
public class SuperPowerFireFly : MonoBehaviour
{
    public float Time = 0.5f;
    public float Damage = 10;
    public GameObject ArtOfHit;

    private float _timer;

    public void OnEnable()
    {
        _timer = 0;
    }

    void Update()
    {
        _timer += UnityEngine.Time.deltaTime;
        if (_timer < Time) return;
        _timer = 0;
        foreach (NPCControl npc in FindObjectsOfType<NPCControl>())
        {
            if (CameraSlider.Instance && !CameraSlider.Instance.InRect(npc.transform.position)) continue;
            if (npc.Indestructible) continue;
            if (ArtOfHit) Instantiate(ArtOfHit, npc.transform.position, Quaternion.identity);
            npc.DoDamage(new DmgPar(Damage, npc.transform.position));
        }
    }
}
