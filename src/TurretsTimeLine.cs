/*
 * Plays the same looping turret script as TurretTimeLine, but starts differently: a root object
 * starts at once, while a parented one waits for its NPCControl to raise OnActivateTurrets with
 * true. It sends only StartMove and StopMove to the boss, so a StopBossCenter step does nothing
 * here, and it sets no default boss. Its turrets are wrapped in TurretInfo, while TurretsInfo and
 * TurretsActionElmnt repeat the wrapper and step shapes under other names.
 */
using UnityEngine;
using System.Collections;




public class TurretsTimeLine : MonoBehaviour {
    public delegate void CycleEnd();

    public TurretActionElmnt[] TimeLine;
    public GameObject[] Turrets;
    public Transform[] TPos;
    TurretInfo[] Turretlist;
    public bool Pause;

    bool isStart;

    public MonoBehaviour BossInstance;
    public event CycleEnd OnPause;
    NPCControl _npc;
    void Start () {

        if (TPos.Length > 0)
        {
            for (int i = 0; i < Turrets.Length; i++)
            {
                if (Turrets[i] == gameObject) continue;
                Turrets[i] = Instantiate(Turrets[i].gameObject);
                Turrets[i].transform.position = TPos[i].transform.position;
                Turrets[i].transform.rotation = TPos[i].transform.rotation;
                Turrets[i].transform.parent = TPos[i].transform;
            }
        }
        MakeTurrets();
        if (!transform.parent)
            GoGoTurret();
        else
        {

            // Without an NPCControl, a parented timeline has no starter here and waits for an
            // outside GoGoTurret call.
            _npc = GetComponent<NPCControl>();
            if (_npc)
            {
                _npc.OnActivateTurrets += GoGo;
            }
        }
	}

    void GoGo(bool on)
    {
        if(on)
        {
            // The handler unsubscribes on the first true signal, so later signals neither restart
            // nor stack; false is ignored.
            _npc.OnActivateTurrets -= GoGo;
            GoGoTurret();
        }
    }
   public void MakeTurrets()
    {
        Turretlist = new TurretInfo[Turrets.Length];
        for (int i = 0; i < Turrets.Length; i++)
        {
            Turretlist[i] = new TurretInfo(Turrets[i]);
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
        // This guard keeps a second call from starting another loop.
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
                case TurretAction.Pause:
                    if (OnPause != null)
                        OnPause();
                     // Pause is set after OnPause is raised, so the following step waits until
                     // something clears it.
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
    void StopBoss()
    {
        // The message goes by name to the scripts on BossInstance's GameObject.
        BossInstance.SendMessage("StopMove");
    }
    void StartBoss()
    {
        BossInstance.SendMessage("StartMove");
    }
    void ActivateTurret(float idx)
    {
        int ii = (int)idx;
        // This uses the same encoding as TurretTimeLine: 3.0 gives ii 3 and jj 0, so Enable(-1)
        // switches on every Turret on the third object.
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



public class TurretsInfo
{


    public Turret[] Turrets;

    public TurretsInfo(GameObject gameObject)
    {
       
        // Collects every Turret component on the object; a component digit in Idx counts from 1 in
        // this order.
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
public class TurretsActionElmnt
{
    /// <summary>
    /// The delay in seconds before the step runs; 0 means no wait.
    /// </summary>
    public float time;
    public TurretAction Action;
    public float Idx;
}
