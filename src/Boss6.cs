using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Boss6Event
{
    public Boss6Action Action;
    public float Timer = 0;
}

public class Boss6 : MonoBehaviour
{
    // --------- Time action line --------------
    public List<Boss6Event> TimeLine;
    // Turn font of press after death
    public GameObject ArtOfDie;
    // Boss unity animator
    public Animator Anim;
    // Bolder to rush at you
    public GameObject BolderDush;
    // Boss hands where retely is based 
    public GameObject CenterTurrets;
    // What lazer is using now
    public GameObject LaserTurrets;
    // Rotator around x axe
    public GameObject RotationCenter;
    // Rotator around z axe
    public GameObject RotationMiddle;

    [Space(10)]
    public float DownSpeed = 1; // Bolder Derch Up and Down speeds
    public float UpSpeed = 2;
    public float DownDistance = 10;

    public float CenterAngleSpeed = 60; // Speed of rotate boss arms

    // All generators where spawn mobs are based on same plink with boss
    // and there location  the same. This generators we are rotate by angle CenterAngleSpeed 
    // every loop to hide some of them and show another 
    // all this generation are based on NPC count in every container in array
    // so count of this containers mast be same
    // idx of container who used now
    public GameObject[] GenPlane;
    private int GenPlaneIdx;
    // List of alive mobs spawned in this GenPlane[idx] container
    // Blojie de be  mast be in it 
    private List<GameObject> _activeNPC;
    // All boss NPC touch with remote wire so we are catch which to show and which to hide
    NPCRemote[] _npcRemote;
    // Count of rotation around GenPlanes[idx] container rotateAngle parent
    float CenterAngle;
    float _appliedAngle;

    float _time;
    int _TekIdAction;
    Turret[] _CTurret; // Fro move - CenterState

    NPCControl[] _npc; // Mobs IN Boss NPC is based
    float Health; // All health of boss
    float _health; // Now health of boss
    Image _HP; // UI - Bar of boss health
    NPCControl Boss_npc;

    /// <summary>
    /// Mob death
    /// </summary>
    /// <param name="npc">Mob who die now</param>
    private void NPCDie(GameObject npc)
    {
        // Every boss mob reports here, but only removal of the last mob of the active plane
        // triggers the swap.
        _activeNPC.Remove(npc);
        if (_activeNPC.Count == 0)
        {
            StartCoroutine(RotateGen()); // Start rotate planes to show another generation
            // Wraps to plane 0 after the last one; every GenPlane container must hold mobs or the
            // swap stalls with an empty list.
            GenPlaneIdx++;
            if (GenPlaneIdx == GenPlane.Length)
                GenPlaneIdx = 0;
            GetActivGenerators(); // Get mobs nIn active plane
        }
    }

    /// <summary>
    /// Rotate planes to show another generation
    /// </summary>
    System.Collections.IEnumerator RotateGen()
    {
        // One generation swap turns the planes by 120 degrees, so with CenterAngleSpeed 60 it
        // takes 2 seconds; three planes per full turn.
        float fullTime = 120/CenterAngleSpeed;
        float tm = 0;
        float startAngle = CenterAngle;
        
        while (fullTime > tm)
        {
            tm += Time.deltaTime;
            CenterAngle += CenterAngleSpeed * Time.deltaTime;
            yield return null;
        }
        // Snap to exactly start plus 120 so per-frame overshoot never accumulates across swaps.
        CenterAngle = startAngle + 120;
        yield return null;
    }

    public void LateUpdate()
    {
        // Only the part of CenterAngle not yet applied is added, so the planes stand still at
        // their angle between the swaps.
        float d = CenterAngle - _appliedAngle;
        RotationCenter.transform.localRotation *= Quaternion.Euler(d, 0, 0);
        RotationMiddle.transform.localRotation *= Quaternion.Euler(0, 0, d);
        _appliedAngle = CenterAngle;
    }

    /// <summary>
    /// Get mobs abd show/hide mobs wired wo them generation
    /// </summary>
    void GetActivGenerators()
    {
        // Adds to _activeNPC without clearing it; callers rely on the list being empty at this
        // point.
        NPCControl[] ar = GenPlane[GenPlaneIdx].GetComponentsInChildren<NPCControl>();
        foreach (NPCControl npc in ar)
            _activeNPC.Add(npc.gameObject);

        foreach (NPCRemote remote in _npcRemote)
        {
            // Remotes without a wired NPC are left untouched.
            if (remote.NPC)
                remote.gameObject.SetActive(_activeNPC.Contains(remote.NPC.gameObject));
        }

    }

	void Start () 
    {
        GameGUI.Instance.StageMusic.Stop();
        BolderDush.SetActive(false);
        CenterTurrets.SetActive(false);
        LaserTurrets.SetActive(false);

        _CTurret = CenterTurrets.GetComponents<Turret>();
        _npc = GetComponentsInChildren<NPCControl>();
        _npcRemote = GetComponentsInChildren<NPCRemote>();
        _activeNPC = new List<GameObject>();
        // Runs before OnDie is hooked, so the first plane's mobs are gathered before any death can
        // be reported.
        GetActivGenerators();

        Boss_npc = GetComponent<NPCControl>();
        foreach (NPCControl npc in _npc)
        {
            npc.isBoss = true;
            // Health sums the mobs, as the bar does each frame; the boss's own one is left out.
            if (npc != Boss_npc)
                Health += npc.Health;
            npc.OnDie += NPCDie;
        }
        _health = Health;
        _HP = GameGUI.Instance.UI_BossHP;
        _HP.rectTransform.parent.parent.gameObject.SetActive(true);
        _HP.fillAmount = 1; 
	}

    /// <summary>
    /// Timeline all boss action
    /// </summary>
	void Update () 
    {
        _time += Time.deltaTime;
        // Each event's Timer counts from the previous action, because GoAction resets _time; the
        // list loops back to the first event.
        if (TimeLine.Count > 0 && TimeLine[_TekIdAction].Timer <= _time)
        {
            GoAction(TimeLine[_TekIdAction]);
            _TekIdAction++;
            if (_TekIdAction == TimeLine.Count)
                _TekIdAction = 0;
        }

        _health = 0;
        foreach(NPCControl npc in _npc)
        {
            if (npc != Boss_npc)
                _health += npc.Health;
        }
        _health = Mathf.Max(_health, 0);
        // Health of zero makes this a division by zero.
        _HP.fillAmount = _health / Health;
        // Stays true every frame after all parts are dead, so Die is started again each frame
        // until the object is gone.
        if (_health <= 0)
            StartCoroutine(Die());
	}

    /// <summary>
    /// Death and art of days
    /// </summary>
    IEnumerator Die()
    {
        if (!StageEnviroment.Lose)
            StageEnviroment.Win = true;
        StageEnviroment.KillBoss = 1;

        _HP.rectTransform.parent.parent.gameObject.SetActive(false);
        if (ArtOfDie)
            GameObject.Instantiate(ArtOfDie);
        // Destroy is deferred to the end of the frame, so the damage call below still reaches
        // Boss_npc.
        Destroy(gameObject);
        Boss_npc.DoDamage(new DmgPar(1000, Vector3.up*100));
        yield return null;
    }

    /// <summary>
    /// Lazer 3 turrets
    /// </summary>
    /// <param name="idx">Which laser you whont to go now</param>
    System.Collections.IEnumerator LaserAttak(int idx)
    {
        BolderDush.SetActive(false);
        CenterTurrets.SetActive(false);
        LaserTurrets.SetActive(true);
        // Only one of the three animator flags is true at a time; every action sets all three.
        Anim.SetBool("RockAttack", false);
        Anim.SetBool("AssAttack", false);
        Anim.SetBool("HandAttack", true);
        TurretControl[] tc = LaserTurrets.GetComponents<TurretControl>();
        foreach (TurretControl t in tc)
            t.StartControl(idx);
        yield return null;
    }
    
    /// <summary>
    /// Bj=older at your way
    /// </summary>
    System.Collections.IEnumerator BolderAttak()
    {
        Anim.SetBool("RockAttack", true);
        Anim.SetBool("AssAttack", false);
        Anim.SetBool("HandAttack", false);
        BolderDush.SetActive(true);
        CenterTurrets.SetActive(false);
        LaserTurrets.SetActive(false);
        
        float dist = 0;
        // The move is clamped on the last frame so the boss travels exactly DownDistance, then
        // returns by the same amount.
        while (dist < DownDistance)
        {
            float d = Time.deltaTime * DownSpeed;
            dist += d;
            if (dist > DownDistance)
            {
                d -= dist - DownDistance;
                dist = DownDistance;
            }
            transform.Translate(Vector3.forward * d);
            yield return null;
        }
        dist = 0;
        while (dist < DownDistance)
        {
            float d = Time.deltaTime * UpSpeed;
            dist += d;
            if (dist > DownDistance)
            {
                d -= dist - DownDistance;
                dist = DownDistance;
            }
            transform.Translate(Vector3.back * d);
            yield return null;
        }

        BolderDush.SetActive(false);
        Anim.SetBool("RockAttack", false);
    }

    /// <summary>
    /// Turret attack
    /// </summary>
    /// <param name="idx">Witch turret is go work</param>
    IEnumerator CenterAttak(int idx)
    {
        foreach (Turret t in _CTurret)
            t.enabled = false;
        Anim.SetBool("RockAttack", false);
        Anim.SetBool("AssAttack", true);
        Anim.SetBool("HandAttack", false);
        BolderDush.SetActive(false);
        CenterTurrets.SetActive(true); 
        LaserTurrets.SetActive(false); 
        // idx must be below the number of Turret components on CenterTurrets.
        _CTurret[idx].enabled = true;
        yield return null;
    }
    
    /// <summary>
    /// No activity
    /// </summary>
    IEnumerator Idle()
    {
        BolderDush.SetActive(false);
        CenterTurrets.SetActive(false);
        LaserTurrets.SetActive(false);
        Anim.SetBool("RockAttack", false);
        Anim.SetBool("AssAttack", false);
        Anim.SetBool("HandAttack", false);
        yield return null;
    }

    /// <summary>
    /// Action command wth parameters 
    /// </summary>
    /// <param name="act">Descriptor of command</param>
    void GoAction(Boss6Event act)
    {
        switch (act.Action)
        {
            case Boss6Action.BolderDash:
                StartCoroutine(BolderAttak());
                break;
            case Boss6Action.Laser1:
                StartCoroutine(LaserAttak(0));
                break;
            case Boss6Action.Laser2:
                StartCoroutine(LaserAttak(1));
                break;
            case Boss6Action.Laser3:
                StartCoroutine(LaserAttak(2));
                break;
            case Boss6Action.Center1:
                StartCoroutine(CenterAttak(0));
                break;
            case Boss6Action.Center2:
                StartCoroutine(CenterAttak(1));
                break;
            case Boss6Action.Center3:
                StartCoroutine(CenterAttak(2));
                break;
            case Boss6Action.Idle:
                StartCoroutine(Idle());
                break;
        }
        // Timer of the next event is measured from here.
        _time = 0;
    }
}
