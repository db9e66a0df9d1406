/*
 * Runs a survival-mode boss that descends to a fighting depth, then drifts left and right at
 * random speeds while three turret timelines take turns firing. Start spawns one main turret and
 * two turret groups chosen by Rank, pauses all three timelines and starts ShowBar. ShowBar lowers
 * the boss, shows the health bar, makes the NPC vulnerable, wires each timeline's OnPause to
 * changeTurret and unpauses the first. When a timeline reaches its Pause step it hands over to the
 * next, in the order main, medium, side. Timelines steer the boss through StartMove, StopMove and
 * StopMoveCenter, while Update moves it with MoveBoss and refreshes the bar from the NPC's health.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BossSurvival : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it refers to the live boss or is null.
    /// </summary>
    public static BossSurvival Instance;
    public int Rank;
    public Transform MainGun;
    public Transform[] SideGun;
    public Transform[] MediumGun;
    public GameObject[] MainTurrets;
    public GameObject[] SideTurrets;
    public GameObject[] MediumTurrets;

    public Animator Anim;
    public GameObject[] FX;
    public PlaySound MainSound; 
    /// <summary>
    /// Speed is the current sideways velocity; NewSpeed is the target it eases toward.
    /// </summary>
    float Speed;
    float NewSpeed;
    public float MinTimeSpeedChange = 1;
    public float MaxTimeSpeedChange = 3;
    public float MinSpeed = -2;
    public float MaxSpeed = 2;
    public float LeftPos = -6;
    public float RightPos = 6;
    /// <summary>
    /// speedTimer counts up to speedChangeTime, and then a new target speed and interval are drawn.
    /// </summary>
    float speedTimer;
    float speedChangeTime;

    int TekPart;

    Image _HP;
    float _health;
    NPCControl _npc;

    /// <summary>
    /// isStart stays false until the descent in ShowBar ends, so Update does nothing before then;
    /// isMove says whether MoveBoss or a stopping coroutine drives the x position.
    /// </summary>
    bool isStart;
    bool isMove;
    public float DownSpeed = 2;
    public float DownZ = 13;
    public void OnDestroy()
    {
        Instance = null;
    }

    public void StartMove()
    {
        isMove = true;
        // Ends a running Stop or StopCenter so it does not fight MoveBoss for the position.
        StopAllCoroutines();
    }
    public void StopMove()
    {
       
        if(Anim)
        { 
            Anim.SetBool("L", NewSpeed > 0);
            Anim.SetBool("R", NewSpeed < 0);
        }
        isMove = false;
        // While isMove is false, MoveBoss leaves x alone and this coroutine moves the boss.
        StartCoroutine(Stop());
    }
    IEnumerator Stop()
    {
        float tt = 0;
        // The lerp factor tt grows by the frame time and Lerp clamps it at 1, so the speed shrinks
        // faster each frame and is exactly zero after about a second; at 60 fps, tt is about 0.5
        // after 30 frames, which halves the speed that frame.
        while (Mathf.Abs(Speed) > 0)
        {
            Vector3 pos = transform.position;
            pos.x += Speed * Time.deltaTime;
            transform.position = pos;
            tt += Time.deltaTime;
            Speed = Mathf.Lerp(Speed, 0, tt);
            yield return null;
        }
        Speed = 0;
        NewSpeed = 0;
    }
    public void StopMoveCenter()
    {
        isMove = false;
        StartCoroutine(StopCenter());

    }
    IEnumerator StopCenter()
    {
        while (true)
        {
            // A target speed of 5 points toward x = 0 from whichever side the boss is on; this
            // first phase runs until the boss is within 1 unit of the centre.
            NewSpeed = transform.position.x > 0 ? -5 : 5;
            if (Mathf.Abs(transform.position.x) <= 1) break;
            Vector3 pos = transform.position;
            pos.x += Speed * Time.deltaTime;
            transform.position = pos;
            Speed = Mathf.Lerp(Speed, NewSpeed, Time.deltaTime);
            yield return null;
        }
        // The second phase eases toward zero speed and ends as soon as the boss is within 0.1 of
        // the centre.
        NewSpeed = 0;
        while (Speed != 0 )
        {
            Vector3 pos = transform.position;
            pos.x += Speed * Time.deltaTime;
            transform.position = pos;
            if (Mathf.Abs(transform.position.x) <= 0.1f)
            {
                break;
            }
            Speed = Mathf.Lerp(Speed, NewSpeed, Time.deltaTime);
            yield return null;
        }
        Speed = 0;
        NewSpeed = 0;
        if (Anim)
        {
            Anim.SetBool("L", false);
            Anim.SetBool("R", false);
        }
    }
    void Start()
    {
        Instance = this;
        isMove = false;
        TurretTimeLine TimeLine;
        // The slots are fixed: 0 is the main gun, 1 the medium guns and 2 the side guns, and
        // changeTurret cycles through them in that order.
        GunsLine = new TurretTimeLine[3];
        _HP = GameGUI.Instance.UI_BossHP;
        
        _npc = GetComponent<NPCControl>();
        // The boss stays indestructible until ShowBar finishes the descent.
        _npc.Indestructible = true;
        _npc.OnDie += Die;
        _npc.isBoss = true;
        // The starting health is kept as the divisor for the bar fill in Update.
        _health = _npc.Health;

        GameObject go = Instantiate(RandomTurret(MainTurrets));
        go.transform.parent = transform;
        go.transform.position = MainGun.position;
        go.transform.rotation = MainGun.rotation;
        TimeLine = go.GetComponent<TurretTimeLine>();
        // The main turret's timeline controls only its own object; TurretTimeLine does not copy an
        // entry that equals itself.
        TimeLine.Turrets = new GameObject[1] { go };
        TimeLine.BossInstance = this;
        TimeLine.MakeTurrets();
        go.GetComponent<Turret>().Rank = Rank;
        GunsLine[0] = TimeLine;
        // All three slots start paused, and ShowBar unpauses only slot 0.
        GunsLine[0].Pause = true;

        go = Instantiate(RandomTurret(MediumTurrets,true));
        go.transform.parent = transform;
        SurvivalBossTurrets surTurr = go.GetComponent<SurvivalBossTurrets>();
        // The group turret receives the gun mount points, and its own timeline is reached through
        // tLine.
        surTurr.pos = MediumGun;
        surTurr.tLine.BossInstance = this;
        surTurr.Rank = Rank;
        GunsLine[1] = surTurr.tLine;
        GunsLine[1].Pause = true;

        go = Instantiate(RandomTurret(SideTurrets,true));
        go.transform.parent = transform;
        surTurr = go.GetComponent<SurvivalBossTurrets>();
        surTurr.pos = SideGun;
        surTurr.tLine.BossInstance = this;
        surTurr.Rank = Rank;
        GunsLine[2] = surTurr.tLine;
        GunsLine[2].Pause = true;

        StartCoroutine(ShowBar());
        
    }
    /// <summary>
    /// Picks a random prefab whose TurretRankChanger range includes Rank. With dbl set, the rank is
    /// read from the first inner turret. If nothing matches, fitting is empty and indexing it throws.
    /// </summary>
    GameObject RandomTurret(GameObject[] lst,bool dbl =false)
    {
        List<GameObject> fitting = new List<GameObject>();
        foreach(GameObject go in lst)
        {
            if(dbl)
            {
                SurvivalBossTurrets so = go.GetComponent<SurvivalBossTurrets>();
                TurretRankChanger trch = so.Turrets[0].GetComponent<TurretRankChanger>();
                if(trch.MinRank<= Rank && trch.MaxRank>=Rank)
                {
                    fitting.Add(go);
                }
            }
            else
            {
            TurretRankChanger trch = go.GetComponent<TurretRankChanger>();
            if (trch.MinRank <= Rank && trch.MaxRank >= Rank)
            {
                fitting.Add(go);
            }}
        }
        int r = Random.Range(0, fitting.Count);
        return fitting[r];
    }
    TurretTimeLine[] GunsLine;
    int tIdx;
    /// <summary>
    /// Called from a timeline's OnPause just before that timeline pauses itself, so control passes
    /// to the next slot; the index wraps from 2 back to 0.
    /// </summary>
    void changeTurret()
    {
        tIdx++;
        if (tIdx == 3) tIdx = 0;
        GunsLine[tIdx].Pause = false;
    }

    IEnumerator ShowBar()
    {
        Vector3 newPos = transform.position;
        newPos.z = DownZ;
        
        // Each frame, z moves toward DownZ by the fraction DownSpeed × frame time, and the loop
        // stops within 0.5 above it; with DownSpeed 2 at 60 fps, about 3% of the remaining gap is
        // covered per frame.
        while (transform.position.z - DownZ > 0.5f)
        {
            transform.position = Vector3.Lerp(transform.position, newPos, DownSpeed * Time.deltaTime);
            yield return null;
        }

        // The bar's panel sits two levels above the fill image.
        _HP.transform.parent.parent.gameObject.SetActive(true);
        _HP.fillAmount = 1;
        _npc.Indestructible = false;
        isStart = true;
        isMove = true;
        if (MainSound)
            MainSound.Play();
        foreach (TurretTimeLine TimeLine in GunsLine)
        {
            // The handover is subscribed before any timeline runs, so it is in place when slot 0
            // first pauses.
            TimeLine.OnPause += changeTurret;
            // Every timeline's loop starts here, but slots 1 and 2 wait in their Pause loop.
            TimeLine.GoGoTurret();
        }
        GunsLine[0].Pause = false;
    }


    public void Die(GameObject go)
    {
        // This only hides the health panel.
        _HP.transform.parent.parent.gameObject.SetActive(false);

    }
    void Update()
    {
        if (!isStart) return;
        if(Anim)
        { 
        // Within 0.5 of its target speed the boss shows no lean; otherwise L is set when the
        // target is lower than the current speed and R when it is higher.
        if (Mathf.Abs(NewSpeed - Speed) < 0.5f)
        {
                Anim.SetBool("L", false);
                Anim.SetBool("R", false);
        }
        else
        {
                Anim.SetBool("L", NewSpeed < Speed);
                Anim.SetBool("R", NewSpeed > Speed);
        }
        }
            MoveBoss();

        // For example, 300 of 1200 health left gives a fill of 0.25.
        _HP.fillAmount = _npc.Health / _health;
    }

    void MoveBoss()
    {
        Vector3 pos = transform.position;
        // While stopping, Stop or StopCenter moves the boss instead.
        if (isMove) pos.x += Speed * Time.deltaTime;
        // Zeroing speedChangeTime outside the bounds forces a new speed to be picked this frame,
        // and it is turned back inward.
        if (pos.x < LeftPos || pos.x > RightPos)
            speedChangeTime = 0;
        transform.position = pos;
        if (!isMove) return;
        speedTimer += Time.deltaTime;
        if (speedTimer >= speedChangeTime)
        {
            NewSpeed = Random.Range(-MaxSpeed, MaxSpeed);
            // The target is drawn from [-MaxSpeed, MaxSpeed], then keeps its sign while its size
            // is clamped to [MinSpeed, MaxSpeed]; with MinSpeed 1 and MaxSpeed 2, a draw of -0.4
            // becomes -1.
            NewSpeed = Mathf.Sign(NewSpeed) * Mathf.Clamp(Mathf.Abs(NewSpeed), MinSpeed, MaxSpeed);
            // At or past a bound, a target that points further out is reversed so the boss heads
            // back inside.
            if ((pos.x >= RightPos && NewSpeed > 0) || (pos.x <= LeftPos && NewSpeed < 0))
                NewSpeed = -NewSpeed;
            // The next change comes after a random interval between the two limits.
            speedChangeTime = Random.Range(MinTimeSpeedChange, MaxTimeSpeedChange);

            speedTimer = 0;
        }
        // Each frame, Speed closes a frame-time fraction of its gap to NewSpeed, so direction
        // changes are smooth.
        Speed = Mathf.Lerp(Speed, NewSpeed, Time.deltaTime);
    }
}
