/*
 * Plays a looping script of turret steps. Each step waits its time, then waits while Pause is set,
 * and then either switches turret components on or off, tells the boss to start or stop moving, or
 * pauses itself. Start places copies of the turret prefabs at the TPos points and wraps each
 * object's Turret components in a TurretInfo with all of them disabled. It starts the script
 * itself only when this object has no parent; otherwise an owner calls GoGoTurret. A Pause step
 * raises OnPause and then holds the script until something clears Pause, which lets several
 * timelines take turns.
 */
using UnityEngine;
using System.Collections;

public class TurretTimeLine : MonoBehaviour {
    public delegate void CycleEnd();

    public TurretActionElmnt[] TimeLine;
    public GameObject[] Turrets;
    public Transform[] TPos;
    TurretInfo[] Turretlist;
    public bool Pause;

    bool isStart;

    public MonoBehaviour BossInstance;
    public event CycleEnd OnPause;
    void Start () {
	    if (!BossInstance)
        {
            // With no boss set, the Boss9 singleton receives the movement messages.
            BossInstance = Boss9.Instance;
        }
        if (TPos.Length>0)
        {
            for (int i = 0; i < Turrets.Length; i++)
            {
                // An entry that is this object is used in place rather than copied.
                if (Turrets[i]==gameObject) continue;
                // TPos[i] must exist for every turret that is copied.
                Turrets[i] = Instantiate(Turrets[i].gameObject);
                Turrets[i].transform.position = TPos[i].transform.position;
                Turrets[i].transform.rotation = TPos[i].transform.rotation;
                Turrets[i].transform.parent = TPos[i].transform;
            }
        }
        MakeTurrets();
        if(!transform.parent)
        GoGoTurret();
	}

   public void  MakeTurrets()
    {
        Turretlist = new TurretInfo[Turrets.Length];
        for (int i = 0; i < Turrets.Length; i++)
        {
            Turretlist[i]= new TurretInfo(Turrets[i]);
            Turretlist[i].Disable();
        }
    }
	public void GoGoTurret()
    {
        if (TimeLine.Length > 0)
        {
            StartCoroutine(GoTimeLine());
        }
    }
	// Update is called once per frame
	void Update () {
        
	}
    IEnumerator GoTimeLine()
    {
        // A second GoGoTurret call ends here at once, so only one loop runs.
        if (isStart) yield break;
        isStart = true;
        int idx = 0;
        while (true)
        {
            if (TimeLine[idx].time != 0)
                yield return new WaitForSeconds(TimeLine[idx].time);
            while (Pause) yield return null;
            switch (TimeLine[idx].Action)
            {
                case TurretAction.Activate:
                    ActivateTurret(TimeLine[idx].Idx);
                    break;
                case TurretAction.DeActivate:
                    DeActivateTurret(TimeLine[idx].Idx);
                    break;
                case TurretAction.StartBoss:
                    StartBoss();
                    break;
                case TurretAction.StopBoss:
                    StopBoss();
                    break;
                case TurretAction.StopBossCenter:
                    StopBossCenter();
                    break;
                case TurretAction.Pause:
                    if (OnPause != null)
                        OnPause();
                    // Pause is set after the event is raised, so the next step waits until Pause
                    // is cleared again.
                    Pause = true;
                    break;

            }
            idx++;
            if (idx == TimeLine.Length) idx = 0;
            // Each round waits for the next frame, so a timeline whose steps take no time does not
            // freeze the game.
            if (idx == 0) yield return null;
        }
    }
    void StopBossCenter()
    {
        // SendMessage calls the named method on every script on the boss's GameObject.
        BossInstance.SendMessage("StopMoveCenter");
    }
    void StopBoss()
    {
        BossInstance.SendMessage("StopMove");
    }
    void StartBoss()
    {
        BossInstance.SendMessage("StartMove");
    }
    void ActivateTurret(float idx)
    {
        int ii = (int)idx;
        // Idx packs two 1-based indexes: the integer part picks the turret object, and the first
        // decimal digit picks a Turret component, with 0 meaning all of them. For 2.3, ii is 2 and
        // (0.3 × 10 + 0.5) truncates to 3; the added 0.5 absorbs float error such as 2.9999.
        // Enable(2) then turns on the third component of the second object.
        int jj = (int)((idx - ii) * 10 + 0.5f);
        Turretlist[ii-1].Enable(jj - 1);
        
    }
    void DeActivateTurret(float idx)
    {
        int ii = (int)idx;
        int jj = (int)((idx - ii) * 10 + 0.5f);
        Turretlist[ii - 1].Disable(jj - 1);
    }
}



public class TurretInfo
{


    public Turret[] Turrets;

    public TurretInfo(GameObject gameObject)
    {
       
        Turrets = gameObject.GetComponents<Turret>();
    }
    public void Disable()
    {

        foreach (Turret Turret in Turrets)
            Turret.enabled = false;

    }
    public void Disable(int idx)
    {
        if (idx >= 0)
            Turrets[idx].enabled = false;
        else
            Disable();
    }
    public void Enable()
    {
        foreach (Turret Turret in Turrets)
            Turret.enabled = true;

    }
    public void Enable(int idx)
    {
        if (idx >= 0)
            Turrets[idx].enabled = true;
        else
            Enable();
    }
}

[System.Serializable]
public class TurretActionElmnt
{
    /// <summary>
    /// The delay in seconds before the step runs; 0 skips the wait.
    /// </summary>
    public float time;
    public TurretAction Action;
    public float Idx;
}
