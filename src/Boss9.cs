using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class Boss9 : MonoBehaviour
{
    public static Boss9 Instance;

    /// <summary>
    /// Parts of this boss who is contain TimeLine scrip with NPC
    /// the last will be executed first and then upper 
    /// this parts need to be deploted
    /// </summary>
    public TurretTimeLine[] BossParts;
    /// <summary>
    /// Animators for boss part animations
    /// </summary>
    public Animator[] Anim;
    /// <summary>
    /// Effects for boss part animations
    /// </summary>
    public GameObject[] FX;
    public PlaySound MainSound;
    public float MinTimeSpeedChange = 1; // min time speed for new rand speed
    public float MaxTimeSpeedChange = 3; // max time speed for new rand speed
    public float MinSpeed = -2; // min speed of move boss
    public float MaxSpeed = 2; // max speed of move boss
    public float LeftPos = -6; // left point move
    public float RightPos = 6; // right point move

    public Transform[] T25Tube;

    // witch animator is working now and speeds
    float Speed;
    float NewSpeed;

    // timers for change speeds link with top variables
    float speedTimer, speedChangeTime;

    // part in grup - TimeLine
    int TekPart;

    /// <summary>
    /// Z target for the second deployed part; Part3Z is used for every later part.
    /// </summary>
    public float Part2Z = 8; // need twice deploy
    public float Part3Z = 8;
    public float DownSpeed = 8;


        //---------- Boss paranoia -------
    private Image _HP;
    private float _fullHealth;
    private NPCControl[] _npc;

    private bool isStart;
    private bool isMove;

    public void OnDestroy()
    {
        Instance = null;
    }

    public void StartMove()
    {
        isMove = true;
        // Stops any stop or centering coroutine so they do not fight MoveBoss over position.
        StopAllCoroutines();
    }

    /// <summary>
    /// Brake boss move
    /// </summary>
    public void StopMove()
    {
        Anim[TekPart].SetBool("L", NewSpeed > 0);
        Anim[TekPart].SetBool("R", NewSpeed < 0);
        isMove = false;
        StartCoroutine(Stop());
    }

    private IEnumerator Stop()
    {
        float tt = 0;
        while (Mathf.Abs(Speed) > 0)
        {
            Vector3 pos = transform.position;
            pos.x += Speed * Time.deltaTime;
            transform.position = pos;

            tt += Time.deltaTime;
            // tt grows each frame, so the lerp factor reaches 1 and Speed hits exactly zero,
            // ending the loop.
            Speed = Mathf.Lerp(Speed, 0, tt);
            yield return null;
        }
        Anim[TekPart].SetBool("L", false);
        Anim[TekPart].SetBool("R", false);
    }

    /// <summary>
    /// Brake boss move to center
    /// </summary>
    public void StopMoveCenter()
    {
        StartCoroutine(StopCenter());
    }

    IEnumerator StopCenter()
    {
        isMove = false;
        float tt = 0;

        while (true)
        {
            // Heads toward x = 0 at speed 5 until within 1 unit, then eases out and stops within
            // 0.1.
            NewSpeed = transform.position.x > 0 ? -5: 5;
            if (Mathf.Abs(transform.position.x) <= 1)
                break;

            Vector3 pos = transform.position;
            pos.x += Speed * Time.deltaTime;
            transform.position = pos;

            Speed = Mathf.Lerp(Speed, NewSpeed, Time.deltaTime);
            yield return null;
        }
        NewSpeed = 0;
        // Exits on reaching the centre even if Speed has not decayed yet.
        while (Speed != 0)
        {
            Vector3 pos = transform.position;
            pos.x += Speed * Time.deltaTime;
            transform.position = pos;
            if (Mathf.Abs(transform.position.x) <= 0.1f)
                break;
            Speed = Mathf.Lerp(Speed, NewSpeed, Time.deltaTime);
            yield return null;
        }
        Speed = 0;
        NewSpeed = 0;
    }

    void Start()
    {
        GameGUI.Instance.StageMusic.Stop();
        Instance = this;
        isMove = false;
        // _npc index matches BossParts index; at least three parts are expected since 1 and 2 are
        // hidden here.
        _npc = new NPCControl[BossParts.Length];
        int a = 0;
        foreach (TurretTimeLine t in BossParts)
        {
            _npc[a] = t.gameObject.GetComponent<NPCControl>();
            _npc[a].OnDie += DiePart;
            _npc[a].isBoss = true;
            a++;
        }
        _HP = GameGUI.Instance.UI_BossHP;
        // Full health is taken while parts 1 and 2 are inactive but still counted, so the bar
        // covers all parts.
        _fullHealth = Health();
        StartCoroutine(ShowBar());
        BossParts[2].gameObject.SetActive(false);
        BossParts[1].gameObject.SetActive(false);
    }

    private float Health()
    {
        float h = 0;
        foreach (NPCControl npc in _npc)
            if (npc)
                h+= npc.Health;
        return h;
    }

    /// <summary>
    /// Show bar of health and start move
    /// </summary>
    private IEnumerator ShowBar()
    {
        // Waits until the boss is on camera before the fight begins.
        while (!CameraSlider.Instance.InRect(transform.position))
            yield return null;
        _HP.rectTransform.parent.parent.gameObject.SetActive(true);
        _HP.fillAmount = 1;
        BossParts[0].GoGoTurret();
        isStart = true;
        isMove = true;
        MainSound.Play();
    }

    /// <summary>
    /// Move boss and set animators
    /// </summary>
    void Update()
    {
        // if speed new > speed to true L or R and vice  versa
        if (Mathf.Abs(NewSpeed - Speed) < 0.3f)
        {
            // Animators react only when the speed is still changing by 0.3 or more.
            Anim[TekPart].SetBool("L", false);
            Anim[TekPart].SetBool("R", false);
        }
        else
        {
            Anim[TekPart].SetBool("L", NewSpeed < Speed);
            Anim[TekPart].SetBool("R", NewSpeed > Speed);
        }
        if (!isStart)
            return;
        MoveBoss();
        _HP.fillAmount = Health()/_fullHealth;
    }

    private void MoveBoss()
    {
        if (!isMove)
            return;
        Vector3 pos = transform.position;
        pos.x += Speed * Time.deltaTime;
        if (pos.x < LeftPos || pos.x > RightPos)
            speedChangeTime = 0;
        transform.position = pos;

        speedTimer += Time.deltaTime;
        if (speedTimer >= speedChangeTime)
        {
            NewSpeed = Random.Range(-MaxSpeed, MaxSpeed);
            // Keeps magnitude between MinSpeed and MaxSpeed with the random sign; with MinSpeed -2
            // the lower bound never applies.
            NewSpeed = Mathf.Sign(NewSpeed)*Mathf.Clamp(Mathf.Abs(NewSpeed), MinSpeed, MaxSpeed);
            // Points the new speed back inside when the boss is at or past an edge.
            if ((pos.x >= RightPos && NewSpeed > 0) || pos.x <= LeftPos && NewSpeed < 0)
                NewSpeed = -NewSpeed;
            speedChangeTime = Random.Range(MinTimeSpeedChange, MaxTimeSpeedChange);
            speedTimer = 0;

            Anim[TekPart].SetBool("L", NewSpeed < Speed);
            Anim[TekPart].SetBool("R", NewSpeed > Speed);
        }
        Speed = Mathf.Lerp(Speed, NewSpeed, Time.deltaTime);
    }

    /// <summary>
    /// Work after death part
    /// </summary>
    /// <param name="prt">Spart who die</param>
    public void DiePart(GameObject prt)
    {
        // TekPart also indexes Anim and FX, so those arrays need an entry per part.
        TekPart++;
        if (TekPart < BossParts.Length)
        {
            BossParts[TekPart].gameObject.SetActive(true);
            FX[TekPart].SetActive(true);
            BossParts[TekPart].GoGoTurret();
            // Cancels a running GoDown or stop coroutine before deploying the next part.
            StopAllCoroutines();
            StartCoroutine(GoDown());
            isMove = true;
        }
        else
            BossDie();
    }

    /// <summary>
    /// Death of boss
    /// </summary>
    void BossDie()
    {
        StageEnviroment.KillBoss = 1;
        if (!StageEnviroment.Lose)
            StageEnviroment.Win = true;
        FontainOfCoins.isWork = true;
        _HP.rectTransform.parent.parent.gameObject.SetActive(false);
        NPCControl npc = GetComponent<NPCControl>();
        npc.DoDamage(new DmgPar(1, Vector3.up*100));
        this.enabled = false;
    }

    /// <summary>
    /// Deployment exit part
    /// </summary>
    IEnumerator GoDown()
    {
        float z = TekPart == 1 ? Part2Z : Part3Z;
        MainSound.Stop();
        MainSound.Play();
        GameObject part = BossParts[TekPart].gameObject;
        // Lerp toward the target z slows near it; the loop ends within 0.1 units.
        while (Mathf.Abs(part.transform.position.z - z) > 0.1)
        {
            Vector3 pos = part.transform.position;
            pos.z = z;
            part.transform.position = Vector3.Lerp(part.transform.position, pos, DownSpeed * Time.deltaTime);
            yield return null;
        }
    }
}
