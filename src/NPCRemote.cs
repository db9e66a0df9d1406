using UnityEngine;

/// <summary>
/// A child collider of an enemy: hits on it go to the enemy's NPCControl.
/// </summary>
public class NPCRemote : MonoBehaviour
{
    public NPCControl NPC;

    void Start()
    {
        if (!NPC && transform.parent) NPC = transform.parent.GetComponentInParent<NPCControl>();
    }

    public void DoDamage(DmgPar d)
    {
        if (NPC) NPC.DoDamage(d);
    }
}
