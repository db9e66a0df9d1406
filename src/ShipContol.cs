/*
 * Drives the player's ship: each frame Update turns mouse or touch input into a target on the
 * ground plane, clamps it to the camera borders, moves and banks the ship toward it, and refreshes
 * the HUD. At Start the maximum health, maximum shield and turret stats are raised by percentage
 * bonuses from installed mods. DoDamage drains the shield first and then health, while a coroutine
 * refills the shield after a quiet period. At zero health, Ejecting runs on GameGUI so it keeps
 * going after the ship deactivates itself; it slows time, may offer a revive, and then either
 * restores control or ends the stage. Collected colour balls fill three UI slots, and three of one
 * colour raise that colour's orb counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShipContol : MonoBehaviour {
    
    /// <summary>
    /// Set in Start and cleared in OnDestroy only while it still refers to this component.
    /// </summary>
    public static ShipContol Instance = null;
    /// <summary>
    /// While true, Update ignores the mouse button, so the ship does not follow input.
    /// </summary>
    public static bool ButtonDown = false;
    /// <summary>
    /// Counts of ready orb bonuses for each colour. SetBuyingBonuses resets them and GetBonus
    /// raises them; OrbReady shows an indicator for each count above zero.
    /// </summary>
    public static int GreenActive = 0;
    public static int YellowActive = 0;
    public static int RedActive = 0;

    /// <summary>
    /// In touch mode this is a per-second lerp rate (Time.deltaTime * Speed), not a distance per
    /// frame.
    /// </summary>
    public  float Speed = 0.01f;

    [HideInInspector] public Camera GCam;
    public Material DmgMaterial;
    public List<GameObject> DmgList;
    List<MeshRenderer> mrList;
    /// <summary>
    /// Added to the mesh's z extent, so the touch target sits this far ahead of the finger.
    /// </summary>
    public float FingerSize = 10.0f;

    public GameObject XBall;

    /// <summary>
    /// Base values set in the inspector. Start replaces them with the mod-boosted maxima, and
    /// _health and _shild hold the current amounts.
    /// </summary>
    public float Health = 100.0f;   
    public float Shild = 100.0f;
    public float ShildRegen = 2.0f;
    /// <summary>
    /// RegenTimer is the interval between regen ticks; RegenDelay is how many seconds without a hit
    /// must pass before ticks add shield.
    /// </summary>
    public float RegenTimer = 0.3f;
    public float RegenDelay = 1.0f;

    public Animator ShildAnim;
    public GameObject ArtShildHit, ArtShildUp, ArtShildDown;    
    public float TurnAngle = 20.0f;
    public float TimeShildUp = 0.5f;    
    public float TimeShildDown = 0.5f;
    [HideInInspector] public float _health, _shild;
    [HideInInspector] public float InputDx;

    public GameObject ArtOfDie, ArtOfEjecting, ArtOfIndestructible;   
    /// <summary>
    /// Touch mode: a tap that starts farther than RadiusOfReaction from the ship moves at
    /// SpeedOutOfRadiuse, easing back to Speed over TimeForNormalSpeed seconds.
    /// </summary>
    public float RadiusOfReaction = 3.0f;
    public float SpeedOutOfRadiuse = 2.0f;
    public float TimeForNormalSpeed = 10.0f;    
    public float SlowTimeBefore = 0.3f;
    public float SlowTimeAfter = 0.3f;  
    public float TimeOfEjecting = 3.0f;    
    public float TimeOfIndestructible = 5.0f;    
    /// <summary>
    /// When true, TrimXPosition also narrows the x range to walls found by raycasts on TestLayer.
    /// </summary>
    public bool TestWalls = false;
    public LayerMask TestLayer;
    /// <summary>
    /// Checked only in the NPC branch of OnCollisionEnter; DoDamage itself ignores it.
    /// </summary>
    [HideInInspector] public bool  NoDamage;
    /// <summary>
    /// Seconds since the last hit that got past immortality. Start sets it to 1000, so regeneration
    /// is not held back at the beginning.
    /// </summary>
    private float _noDmgTime;   
    private Text _Scores;
    private Text _Time;
    private Text _Coins;
    public PlaySound HitSound;
    public GameObject[] FxLst;
    public Turret[] OriginalTurrets;
    public ModSlot[] Slots;
    ColorBallBonus AllColorBall;
    public PlaySound CollectBonusSound;
    public static bool BonusUsed = false;
    public static bool BonusFull = false;
    private float BB;
    /// <summary>
    /// Colours held by Slot1..Slot3, with Black meaning empty.
    /// </summary>
    ColorBall SlotColor1 = ColorBall.Black, SlotColor2 = ColorBall.Black, SlotColor3 = ColorBall.Black;
    private RectTransform Slot1, Slot2, Slot3;
    private Turret[] _turret;
    /// <summary>
    /// Last contact point; Splash turns the shield-hit effect toward it.
    /// </summary>
    Vector3 cp;
    MeshCollider ShildCollider;
    /// <summary>
    /// Screen-space vertical pixel offset between the world origin and the ship's front edge plus
    /// FingerSize, computed in Start.
    /// </summary>
    [HideInInspector] public float DFinger;

    //********************************************
    bool LastTap;
    /// <summary>
    /// Start copies this from GameEnvironment. Ejecting sets it to Non while the ship is down and
    /// restores it after a revive.
    /// </summary>
    [SerializeField] public ShipControlType ControlType;


    /// <summary>
    /// Can be set only on the first frame of a tap whose target lies outside RadiusOfReaction. It
    /// clears as soon as the target comes within the radius.
    /// </summary>
    bool sloupok;
    float timeSloupok;

    public bool CoinsMagnetOn;

    /// <summary>
    /// Relative mode multiplies each mouse delta by these values, by
    /// GameEnvironment.ControlSensitivity and by 2.
    /// </summary>
    public float RelativSensivityX = 3.0f;
    public float RelativSensivityY = 3.0f;
    public float RelativSpeed = 20.0f;
    public float StartSlowTime = 1;

    public GameObject PrefabForHyper;
    public Sprite[] SuperPic;
    public Sprite MainPic;

    /// <summary>
    /// Backing field for IDDQD; DoDamage reads it directly.
    /// </summary>
    private bool immortal;

    /// <summary>
    /// Relative-mode state: LastPos is a virtual screen point for the ship, re-anchored to the
    /// ship's real screen position at the start of each tap.
    /// </summary>
    Vector3 LastMousePos, LastPos;

    //*******************************

    public void OnDestroy()
    {
        // The check keeps a newer ship that has already registered itself in Start from being
        // unregistered.
        if (Instance == this) {
            Instance = null;
        }
        Player = null;
    }

    /// <summary>
    /// Setting this also shows or hides the ArtOfIndestructible instance. While it is true,
    /// DoDamage only plays a splash and returns.
    /// </summary>
    public bool IDDQD
    {
        get
        {
            return immortal;
        }
        set
        {
            immortal = value;
            if (ArtOfIndestructible) {
                ArtOfIndestructible.SetActive(immortal);
            }
        }
    }

    //*********************************************************************
    internal float Damage()
    {
        // Sums rate and damage percentages from every slotted mod, then returns total damage per
        // second over OriginalTurrets.
        float rofAdd = 0, dmgAdd = 0;
        foreach (ModSlot s in Slots) {
            if (s.Mod == null) {
                continue;
            }
            Modificator m = s.Mod;
            float r = 0;
            float d = 0;
            // A mod at grade 0 adds nothing. At grade g it takes grade g-1's values and, if a
            // higher grade exists, interpolates toward it by point progress.
            if (m.CurrentGrade > 0) {
                ModGrade mg = m.Grade[m.CurrentGrade - 1];
                r += mg.Rate;
                d += mg.Damage;
                if (m.CurrentGrade < m.Grade.Length) {
                    ModGrade mg1 = m.Grade[m.CurrentGrade];
                    // Example: grade Point 10 and Damage 5, next grade Point 30 and Damage 15, mod
                    // Points 20 gives k = 0.5 and d = 5 + 10 * 0.5 = 10.
                    float k = (float)(m.Points - mg.Point) / (mg1.Point - mg.Point);
                    r += (mg1.Rate - mg.Rate) * k;
                    d += (mg1.Damage - mg.Damage) * k;
                }
            }
            rofAdd += r;
            dmgAdd += d;
        }
        float dps = 0;
        foreach(Turret t in OriginalTurrets) {
            float dmg, rof;
            AddModsTurrets(rofAdd, dmgAdd, t, out dmg, out rof);
            // BulletDelay is seconds per shot, so damage divided by delay gives damage per second
            // for each turret.
            dps += dmg / rof;
        }
        return dps;
    }

    /// <summary>
    /// Applies percentage bonuses to one turret and also stores the differences in t.addRof and
    /// t.addDMG. Start calls Damage and discards its result only to get this side effect.
    /// </summary>
    public static void AddModsTurrets(float rofAdd, float dmgAdd, Turret t, out float dmg, out float rof)
    {
        Bullet bullet = t.Bullet.GetComponent<Bullet>();
        dmg = bullet.Damage;
        rof = t.BulletDelay;
        // Example: bullet Damage 10 with dmgAdd 20 gives 12. BulletDelay 0.5 with rofAdd 25 gives
        // 0.5 / 125 * 100 = 0.4, so addRof is 0.1.
        dmg += (dmg / 100.0f * dmgAdd);
        rof = (rof / (100.0f + rofAdd)) * 100.0f;
        t.addRof = t.BulletDelay - rof;
        t.addDMG = dmg - bullet.Damage;
    }

    //************************************

    internal float TekHealth()
    {   
        // Same grade interpolation as Damage, applied to Armor. A null Slots array leaves Health
        // unchanged.
        float Dp = 0;       
        if (Slots != null) {
            foreach (ModSlot s in Slots) {
                if (s.Mod == null) {
                    continue;
                }
                Modificator m = s.Mod;               
                float p = 0;
                if (m.CurrentGrade > 0) {
                    ModGrade mg = m.Grade[m.CurrentGrade - 1];    
                    p += mg.Armor;
                    if (m.CurrentGrade < m.Grade.Length) {
                        ModGrade mg1 = m.Grade[m.CurrentGrade];
                        float k = (float)(m.Points - mg.Point) / (mg1.Point - mg.Point);                       
                        p += (mg1.Armor - mg.Armor) * k;
                    }
                }
                Dp += p;               
            }
        }       
        // Percentage boost: Health 100 with a total Armor of 30 returns 130.
        return Health + Dp / 100.0f * Health;
    }

    internal float TekShild()
    {
        // Same interpolation, applied to Shild; the result scales the base Shild by that
        // percentage.
        float Dp = 0;
        foreach (ModSlot s in Slots) {
            if (s.Mod == null) {
                continue;
            }
            Modificator m = s.Mod;            
            float p = 0;
            if (m.CurrentGrade > 0) {
                ModGrade mg = m.Grade[m.CurrentGrade - 1];                
                p += mg.Shild;
                if (m.CurrentGrade < m.Grade.Length) {
                    ModGrade mg1 = m.Grade[m.CurrentGrade];
                    float k = (float)(m.Points - mg.Point) / (mg1.Point - mg.Point);                   
                    p += (mg1.Shild - mg.Shild) * k;
                }
            }
            Dp += p;
        }
        return Shild + Dp / 100.0f * Shild;
    }

    //************************************

    private Vector3 TrimXPosition(Vector3 pos)
    {   // ограничиваем выход корабля за допустимые границы
        // The left and right borders come from CameraSlider. With TestWalls on, rays from the same
        // point with x = 0 shorten them to the nearest hit on TestLayer.
        if (TestWalls) {
            float X0 = CameraSlider.Instance.ScreenBorderLeft;
            float X1 = CameraSlider.Instance.ScreenBorderRight;
            Vector3 j = pos;
            j.x = 0;
            RaycastHit rch;
            Ray r = new Ray(j, transform.InverseTransformDirection(Vector3.left));
           
            // The left ray's length is |X0| because the left border is expected on the negative
            // side of x = 0.
            if (Physics.Raycast(r, out rch, Mathf.Abs(X0), TestLayer)) {
                X0 = rch.point.x;
            }
            r = new Ray(j, transform.InverseTransformDirection(Vector3.right));
            if (Physics.Raycast(r, out rch, X1, TestLayer)) {
                X1 = rch.point.x;
            }
            pos.x = Mathf.Clamp(pos.x, X0, X1);
            
        }
        // Keeps the ship on the y = 0 plane. The z clamp applies whether or not TestWalls is set.
        pos.y = 0;
        pos.z = Mathf.Clamp(pos.z, CameraSlider.Instance.ScreenBorderDown, CameraSlider.Instance.ScreenBorderUp);
        return pos;
    }

    //************************************

    public void OnEnable() {
        // Unity stops an object's coroutines when it is deactivated, so starting the regenerator
        // on every enable resumes it after the ship is shown again.
        StartCoroutine(ShildRegenerator());
    }
    
    //************************************
    void Start () {
        // Registers this ship as the shared Player and Instance. It also resets the static bonus
        // flags left from an earlier run.
        Player = gameObject;
        Instance = this;

        BonusUsed = false;
        BonusFull = false;

        ControlType = GameEnvironment.ControlType;      

        GCam = Camera.main;

            AllColorBall = XBall.GetComponent<ColorBallBonus>();

            _turret = GetComponentsInChildren<Turret>();
            foreach(Turret t in _turret){
                t.IsPlayer = true;
                t.AllwaysInRect = true;
            }
            // Called for its side effect of writing addRof and addDMG onto OriginalTurrets.
            Damage();

            MeshRenderer meshRenderer = GetComponentInChildren<MeshRenderer>();

            BB = meshRenderer.bounds.extents.z + FingerSize;  

            // ShipController0 subtracts DFinger from the mouse y, so the ship's front edge, not
            // its centre, follows the finger.
            DFinger = GCam.WorldToScreenPoint(Vector3.zero).y - GCam.WorldToScreenPoint(meshRenderer.bounds.extents + new Vector3(0,0,FingerSize)).y;

            // Applies the mod boosts once to the inspector base values. The current amounts then
            // start full.
            Health = TekHealth();
            Shild = TekShild();

            _health = Health;
            _shild = Shild;

            _noDmgTime = 1000;

           // Expects at least three sprites in SuperPic and three SuperPic images in GameGUI.
           for (int i = 0; i < 3; ++i)
            {
                GameGUI.Instance.SuperPic[i].sprite = SuperPic[i];
            }

            _Scores = GameGUI.Instance.UI_Scores;
            _Time = GameGUI.Instance.UI_Time;           
            _Coins = GameGUI.Instance.UI_Coins;

            // CollectSlots must have at least three children, which become Slot1, Slot2 and Slot3
            // in child order.
            RectTransform prnt = GameGUI.Instance.CollectSlots;
            Slot1 = (RectTransform)prnt.GetChild(0);
            Slot2 = (RectTransform)prnt.GetChild(1);
            Slot3 = (RectTransform)prnt.GetChild(2);
            // Must run before OrbReady so the indicators reflect bonuses bought before the run.
            SetBuyingBonuses();

            OrbReady();

            InputDx = 0;      

        ShildCollider = GetComponent<MeshCollider>();

        // Each effect prefab field is replaced by a hidden instance parented to the ship; ShowFx
        // and IDDQD later toggle these instances.
        if (ArtShildUp) {
            ArtShildUp = Instantiate(ArtShildUp, this.transform.position, Quaternion.identity);
            ArtShildUp.SetActive(false);
            ArtShildUp.transform.parent = this.transform;
            ArtShildUp.transform.localScale = ShildAnim.gameObject.transform.localScale;
        }

        if (ArtShildDown) {
            ArtShildDown = Instantiate(ArtShildDown, this.transform.position, Quaternion.identity);
            ArtShildDown.SetActive(false);
            ArtShildDown.transform.parent = this.transform;
        }
        if (ArtOfIndestructible) {
            ArtOfIndestructible = Instantiate(ArtOfIndestructible, this.transform.position, Quaternion.identity);
            ArtOfIndestructible.transform.parent = this.transform;
            ArtOfIndestructible.SetActive(false);
        }

        Random.seed = (int)Time.realtimeSinceStartup;

        // Renderers that Splash flashes. When DmgList is empty, only the first child MeshRenderer
        // is used.
        mrList = new List<MeshRenderer>();
        if (DmgList.Count == 0) {
            mrList.Add(GetComponentInChildren<MeshRenderer>());
        }
        else {
            foreach (GameObject go in DmgList) {
                mrList.Add(go.GetComponent<MeshRenderer>());
            }
        }

    }

    private void SetBuyingBonuses()
    {
        // Uses up one-shot purchases from GameEnvironment. Each set flag enables its bonus for
        // this run and is then cleared, and the magnet also counts in StageEnviroment.CoinMagnet.
        CoinsMagnetOn = false;
        GreenActive = 0;
        YellowActive = 0;
        RedActive = 0;
        //magnit
        if (GameEnvironment.Magnet) {
            CoinsMagnetOn = true;
            GameEnvironment.Magnet = false;
            StageEnviroment.CoinMagnet++;
        }
        if (GameEnvironment.GreenBonus) {
            GreenActive = 1;
            GameEnvironment.GreenBonus = false;
        }
        if (GameEnvironment.YellowBonus) {
            YellowActive = 1;
            GameEnvironment.YellowBonus = false;
        }
        if (GameEnvironment.RedBonus) {
            RedActive = 1;
            GameEnvironment.RedBonus = false;
        }
    }

    private void ShipController0()
    {
        Vector3 currentPos = transform.position;
        // Casts a ray through the cursor after shifting it down by DFinger.
        Ray r = GCam.ScreenPointToRay(Input.mousePosition - new Vector3(0, DFinger, 0));
        // Intersects the ray with the plane y = 0. Example: origin.y 10 and direction.y -0.5 give
        // origin + 20 * direction, whose y is 0.
        Vector3 newPos = r.origin - r.direction * (r.origin.y / r.direction.y);
        newPos.y = 0;

        // Only the first frame of a press, when LastTap is still false, can turn on the slow
        // approach.
        if (LastTap == false) {
            if ((newPos - currentPos).magnitude > RadiusOfReaction) {
                sloupok = true;
            }
        }
        float V = Speed;
        if (sloupok) {
            timeSloupok += Time.deltaTime;
            // Example: after 5 of 10 seconds, V is halfway between SpeedOutOfRadiuse and Speed.
            V = Mathf.Lerp(SpeedOutOfRadiuse, Speed, timeSloupok / TimeForNormalSpeed);
            sloupok = ((newPos - currentPos).magnitude > RadiusOfReaction);
        }
        else {
            timeSloupok = 0;
        }

        newPos = TrimXPosition(newPos);

        // Moves a fraction of the remaining distance each frame, so the ship eases in.
        // Vector3.Lerp clamps a factor above 1, so the ship then snaps to the target.
        Vector3 newR = Vector3.Lerp(currentPos, newPos, Time.deltaTime * V);
        transform.Translate(newR - currentPos, Space.World);
        // Uses the clamped target rather than the actual step, so banking reacts to how far the
        // finger leads the ship.
        InputDx = newPos.x - currentPos.x;
    }

    private void ShipController1()
    {
        // Anchoring at tap start makes the ship move only by the drag delta, without jumping to
        // the finger.
        if (!LastTap) {
            LastMousePos = Input.mousePosition;
            LastPos = GCam.WorldToScreenPoint(transform.position);
        }
        Vector3 currentPos = transform.position;
        Vector3 delta = Input.mousePosition - LastMousePos;
        LastMousePos = Input.mousePosition;
        // Example: a 5-pixel drag with RelativSensivityX 3 and ControlSensitivity 1 moves the
        // virtual point 30 pixels.
        LastPos.x += delta.x * RelativSensivityX * GameEnvironment.ControlSensitivity * 2;
        LastPos.y += delta.y * RelativSensivityY * GameEnvironment.ControlSensitivity * 2;
        LastPos.x = Mathf.Clamp(LastPos.x, 0, Screen.width);
        LastPos.y = Mathf.Clamp(LastPos.y, 0, Screen.height);
        Ray r = GCam.ScreenPointToRay(LastPos);
        // Same plane intersection as ShipController0, but without the DFinger offset.
        Vector3 newPos = r.origin - r.direction * (r.origin.y / r.direction.y);
     
        newPos = TrimXPosition(newPos);

        Vector3 newR = Vector3.Lerp(currentPos, newPos, Time.deltaTime * RelativSpeed);
        transform.Translate(newR - currentPos, Space.World);
        InputDx = newPos.x - currentPos.x;
    }
	
	void Update () {
        // While the tutorial is shown, nothing runs: no stage time, movement or HUD updates.
        if (UI_ShipTuturial.IsShow) {
            return;
        }

        // Runs every frame after a win, keeping the ship invulnerable and the coin fountain on.
        if (StageEnviroment.Win) {
            IDDQD = true;
            FontainOfCoins.isWork = true;
        }

        StageEnviroment.Time += Time.deltaTime;
        // With ControlType Non, InputDx keeps its last value instead of being zeroed.
        if (ControlType != ShipControlType.Non) {
            InputDx = 0;
        }

            // LastTap becomes true only after a processed frame, so the controllers see it as
            // false on the first frame of a press.
            if (Input.GetMouseButton(0) && !ButtonDown) {               
                switch (ControlType) {
                    case ShipControlType.Touch:                        
                        ShipController0();
                        break;
                    case ShipControlType.Relative:
                        ShipController1();
                        break;
                }
                LastTap = true;
            } else {
                LastTap = false;
            }

        // eulerAngles gives 0..360. Mapping it to -180..180 lets the lerp go the short way round
        // through zero.
        float curAngle = transform.rotation.eulerAngles.z;
        if (curAngle > 180.0f) {
            curAngle -= 360.0f;
        }
        // Example: TurnAngle 20 and InputDx 0.1 give -20. Inputs under 0.05 give 0, and the result
        // is clamped and smoothed at a rate of 5 per second.
        float newAngle = -InputDx * 10.0f * TurnAngle;
        if (Mathf.Abs(InputDx) < 0.05) {
            newAngle = 0.0f;
        }

        newAngle = Mathf.Clamp(newAngle, -TurnAngle, TurnAngle);
        newAngle = Mathf.Lerp(curAngle, newAngle, Time.deltaTime * 5);
        transform.localRotation = Quaternion.AngleAxis(newAngle, Vector3.forward);

        _noDmgTime += Time.deltaTime;

        // Bars show current values as fractions of the boosted maxima from Start.
        GameGUI.Instance.UI_HP.fillAmount = _health / Health;
        GameGUI.Instance.UI_HPShild.fillAmount = _shild / Shild;
        _Scores.text = StageEnviroment.Scores.ToString("00000");        
        if (_Time != null) {
            _Time.text = Time.timeSinceLevelLoad.ToString("F2");
        }
        if (_Coins != null) {
            _Coins.text = StageEnviroment.Coins.ToString("00000");
        }
        // While all three slots are full, the colours are checked again every frame until GetBonus
        // or a mismatch clears them.
        if (Slot1.childCount != 0) {
            CheckAllColor();
        }

    }

    /// <summary>
    /// Acts on the child turrets gathered in Start, not on OriginalTurrets.
    /// </summary>
    public void ActivateTurrets()
    {
        if (_turret.Length > 0) {
            foreach (Turret t in _turret) {
                t.enabled = true;
            }
        }
    }

    public void DeActivateTurrets()
    {
        if (_turret.Length > 0) {
            foreach (Turret t in _turret) {
                t.enabled = false;
            }
        }
    }
    //**********************************************
    public void DoDamage(DmgPar d) {

        // Records the contact point so the shield-hit effect in Splash can face it.
        cp = d.cp;
        if (immortal) {
            // A coroutine cannot be started on an inactive object, so the splash is skipped once
            // the ship is hidden.
            if (gameObject.activeSelf) {
                StartCoroutine(Splash(true));
            }
            return;
        }
        // Every hit restarts the RegenDelay countdown.
        _noDmgTime = 0;
        // Remembers whether the shield was up before this hit, so the break effect plays only when
        // this hit brought it down.
        bool SUp = (_shild > 0);
        _shild -= d.dmg;
        if (_shild <= 0) {
            if (SUp && ArtShildDown) {
                StartCoroutine(ShowFx(ArtShildDown, TimeShildDown));
            }
            // Overflow carries into health. Example: shield 10 and damage 25 leave shield -15, so
            // health loses 15 and shield is set to 0.
            _health += _shild;
            _shild = 0;
        }

        if (_health <= 0) {
            GameOver();
        }else {           
            StartCoroutine(Splash(SUp));
        }
    }

    private void GameOver()
    {
        GameGUI.Instance.UI_HP.fillAmount = 0;
        GameGUI.Instance.UI_HPShild.fillAmount = 0;
        // A revive is offered if the stage allows it and none has been used, or without limit on
        // the stage with Id "Survival".
        if(StageEnviroment.Current.ReviveEnable
            && (StageEnviroment.Reviv < 1 || StageEnviroment.Current.Id == "Survival")
            ) {
            // Started on GameGUI because Ejecting deactivates the ship, which would stop a
            // coroutine running on the ship.
            GameGUI.Instance.StartCoroutine(Ejecting(true));
        }
        else {
            GameGUI.Instance.StartCoroutine(Ejecting(false));
        }
    }

    public void Quit()
    {
        // Zero health makes Ejecting take the ending path.
        _health = 0;
        _shild = 0;
        GameGUI.Instance.UI_HP.fillAmount = 0;
        GameGUI.Instance.UI_HPShild.fillAmount = 0;
        DeActivateTurrets();
        GameGUI.Instance.StartCoroutine(Ejecting(false));
    }   

    IEnumerator Ejecting(bool reviv)
    {
        // CameraSlider.isRevive serves as a guard, so a second death or quit during the sequence
        // starts nothing new.
        if (CameraSlider.isRevive) {
            yield break;
        }
        GameGUI.Instance.StageMusic.Stop();
        StageEnviroment.Die++;
        CameraSlider.isRevive = true;
        // The ship becomes invulnerable and uncontrollable, and the previous control type and
        // magnet state are kept for a revive.
        IDDQD = true;
        ShipControlType contrType = ControlType;
        ControlType = ShipControlType.Non;
        bool useMag = CoinsMagnetOn;
        if (ArtOfDie) {
            Instantiate(ArtOfDie, transform.position, transform.rotation);
        }
        // Waits for Splash to remove DmgMaterial before hiding the ship, since deactivation would
        // stop Splash partway through.
        while (isSplash) {
            yield return null;
        }
        gameObject.SetActive(false);

        float t = 0;
        // Uses unscaled time because the loop itself drives timeScale from StartSlowTime down to 0
        // over SlowTimeBefore seconds.
        while (t < SlowTimeBefore) {
            t += Time.unscaledDeltaTime;
            Time.timeScale = Mathf.Lerp(StartSlowTime, 0, t / SlowTimeBefore);
            yield return null;
        }

        // Shows the revive panel and waits, at timeScale 0, until GameGUI.isPaused is cleared.
        if (reviv) {
            GameGUI.Instance.Revive.gameObject.SetActive(true);
            Time.timeScale = 0;
            GameGUI.isPaused = true;
            while (GameGUI.isPaused) {
                yield return null;
            }
        }
        CameraSlider.isRevive = false;

        // The ending path runs whenever _health is still at or below zero at this point.
        if (_health <= 0) {
            if (ArtOfEjecting) {
                Instantiate(ArtOfEjecting, transform.position, transform.rotation);
            }
            CameraSlider.isGameOver = true;
            yield return new WaitForSeconds(TimeOfEjecting);
            gameObject.SetActive(false);
            StageEnviroment.Lose = true;
            StageEnviroment.Win = false;
            CameraSlider.isGameOver = false;
            CameraSlider.Instance.GameOver(0);
            yield break;
        }

        // Revive path: restarts music, hands over to StartLevel, restores the magnet and controls,
        // and counts the revive.
        GameGUI.Instance.StageMusic.Play();
        StartLevel.Instance.Revive();
        CoinsMagnetOn = useMag;
        ControlType = contrType;
        StageEnviroment.Reviv++;
    }

    /// <summary>
    /// Deactivates every active descendant and records it in hidden, so those same objects can be
    /// re-enabled later.
    /// </summary>
    private void HideShip(List<GameObject> hidden)
    {
        for (int i = 0; i < transform.childCount; ++i) {
            HideActive(transform.GetChild(i), hidden);
        }
    }
    /// <summary>
    /// Recurses into children even when the parent was already inactive.
    /// </summary>
    void HideActive(Transform tr, List<GameObject> hidden) {
        if (tr.gameObject.activeSelf) {
            tr.gameObject.SetActive(false);
            hidden.Add(tr.gameObject);
        }
        for (int i = 0; i < tr.childCount; ++i) {
            HideActive(tr.GetChild(i), hidden);
        }
    }
    IEnumerator ShildRegenerator()
    { 
        // Example: RegenTimer 0.3 and ShildRegen 2 refill about 6.7 shield per second, capped at
        // Shild.
        while(true){
            yield return new WaitForSeconds(RegenTimer);
            if (_noDmgTime >= RegenDelay) {
                // The shield-up effect plays only when regenerating from exactly zero, the value
                // DoDamage leaves when the shield breaks.
                if (_shild == 0 && ArtShildUp) {
                    StartCoroutine(ShowFx(ArtShildUp, TimeShildUp));
                }
                _shild += ShildRegen;
                _shild = Mathf.Min(Shild, _shild);
            }
        }
    }

    IEnumerator ShowFx(GameObject go, float tm)
    {      
        // Shows the shared effect instance for tm seconds of scaled time.
        go.SetActive(true);
        yield return new WaitForSeconds(tm);
        go.SetActive(false);
    }

    private bool isSplash = false;
    IEnumerator Splash(bool shildUp)
    {
        // The branch depends on the shield after the hit. With it empty, the hull flashes;
        // otherwise a shield-hit effect plays.
        if (_shild <= 0) {
            // The hull sound plays only if the shield was already down before this hit.
            if (HitSound && !shildUp) {
                HitSound.Play();
            }
            // isSplash keeps flashes from stacking, since each flash removes the last material
            // slot it added.
            if(isSplash) {
                yield break;
            }
            isSplash = true;

            Material[] m = null;
            foreach (MeshRenderer mr in mrList){
                // Adds DmgMaterial as an extra material slot on each renderer for 0.3 seconds.
                m = new Material[mr.sharedMaterials.Length + 1];
                for (int i = 0; i < mr.sharedMaterials.Length; ++i)
                {
                    m[i] = mr.sharedMaterials[i];
                }
                m[mr.sharedMaterials.Length] = DmgMaterial;
                mr.sharedMaterials = m;
            }
            yield return new WaitForSeconds(0.3f);
            foreach (MeshRenderer mr in mrList) {
                m = new Material[mr.sharedMaterials.Length - 1];
                for (int i = 0; i < mr.sharedMaterials.Length - 1; ++i)
                {
                    m[i] = mr.sharedMaterials[i];
                }
                mr.sharedMaterials = m;
            }
            yield return null;
            isSplash = false;
        }
        else {
            if (ArtShildHit) {                
                // Spawns the hit effect on the shield object, facing cp.
                GameObject go = Instantiate(ArtShildHit, ShildAnim.gameObject.transform.position, Quaternion.identity);
                go.transform.parent = ShildAnim.gameObject.transform;
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                go.transform.LookAt(cp);
            }
            StartCoroutine(ShildHit());
        }
    }

    public void OnLevelWasLoaded(int level)
    {
    }

    IEnumerator ShildHit()
    {
        // Keeps Impact true for one frame, so the animator sees a single pulse.
        ShildAnim.SetBool("Impact", true);
        yield return null;
        ShildAnim.SetBool("Impact", false);
    }

    /// <summary>
    /// Set to the ship's GameObject in Start and cleared in OnDestroy.
    /// </summary>
    public static GameObject Player = null;

    //*************************************
    private void OnCollisionEnter(Collision collision)
    {
        // On these three layers, an NPCControl is taken from the object itself or through an
        // NPCRemote.
        if(collision.gameObject.layer == 9 || collision.gameObject.layer == 16 || collision.gameObject.layer == 18) {
            cp = collision.contacts[0].point;
            NPCControl npc = collision.gameObject.GetComponent<NPCControl>();
            if (npc == null) {
                NPCRemote npcR = collision.gameObject.GetComponent<NPCRemote>();
                if (npcR != null) {
                    npc = npcR.NPC;
                }
            }
            if (npc != null && !NoDamage) {
                // The ship takes the NPC's melee damage. Unless the NPC has NotDieOnColision, it
                // then takes damage equal to the ship's remaining _health; a boss is spared while
                // the ship is invulnerable.
                DoDamage(new DmgPar(npc.MeleeDamage, collision.contacts[0].point));
                if (!npc.NotDieOnColision) {
                    if (!npc.isBoss || !IDDQD) {
                        npc.DoDamage(new DmgPar(_health, collision.contacts[0].point));
                    }
                }
            }
        }
        
        // A crate on this layer damages the ship and takes damage equal to its own Health. This
        // branch does not check NoDamage.
        if (collision.gameObject.layer == 15) {
            cp = collision.contacts[0].point;
            CrateBonus bns = collision.gameObject.GetComponent<CrateBonus>();
            if (bns != null) {
                DoDamage(new DmgPar(bns.MeleeDamage, collision.contacts[0].point));
                bns.DoDamage(new DmgPar(bns.Health, collision.contacts[0].point));
            }
        }

        if(collision.gameObject.layer == 12) {
            // DontRequireReceiver avoids an error when nothing on the object handles PickUp.
            collision.gameObject.SendMessage("PickUp", SendMessageOptions.DontRequireReceiver);
        }
    }


    //********************************  BONUS  ********************************
    public void PickupBall(ColorBallBonus cb) {
        // Does nothing once all three slots are full, because Slot1 is filled last.
        if (cb == null) {
            return;
        }
        if (Slot1.childCount != 0) {
            return;
        }
        ColorBall cc = cb.Color;
        switch (cc) {
            // A black ball empties all slots as a success, with no failure effect.
            case ColorBall.Black:
                ClearBonus(true);
                return;
            case ColorBall.Green:
                StageEnviroment.GreenBall++;
                break;
            case ColorBall.Yellow:
                StageEnviroment.YellowBall++;
                break;
            case ColorBall.Red:
                StageEnviroment.RedBall++;
                break;
        }

        GameObject Ball = null;
        Ball = Instantiate(cb.UI);

        // Slots fill from Slot3 to Slot1. Colours are compared once two or more balls are present.
        if (Slot3.childCount == 0) {
            DropBall(Slot3, Ball.transform);
            SlotColor3 = cc;
            return;
        }
        if (Slot2.childCount == 0) {
            DropBall(Slot2, Ball.transform);
            SlotColor2 = cc;  
            CheckAllColor();
            return;
        }

        if (Slot1.childCount == 0) {
            DropBall(Slot1, Ball.transform);
            SlotColor1 = cc;
            CheckAllColor();
            return;
        }
    }

    private void CheckAllColor()
    {       
        // With two balls, Slot1 is still Black and a mismatch between Slot3 and Slot2 clears them.
        // With three, Slot3 already matched Slot2, so only Slot1 is compared. Example: Green,
        // Green, Red clears on the red ball.
        if (SlotColor1 == ColorBall.Black) {
            if (SlotColor3 != SlotColor2) {
                ClearBonus(false);
            }
            return;
        }
        if (SlotColor2 != SlotColor1) {
            ClearBonus(false);                      
            return;
        }
        BonusFull = true;
        CheckBonus();
    }

    private void CheckBonus()
    {
        // While BonusUsed is set, matching triples stay in the slots.
        if (BonusUsed) {
            return;
        }

        GameGUI.Instance.StartCoroutine(GetBonus());
    }

    IEnumerator GetBonus() 
    {
        // Waits 0.1 seconds of scaled time, then awards only an exact green, red or yellow triple
        // and empties the slots.
        yield return new WaitForSeconds(0.1f);
        if (SlotColor1 == ColorBall.Green &&
            SlotColor2 == ColorBall.Green &&
            SlotColor3 == ColorBall.Green) {
            GreenActive++;
            OrbFX(GameGUI.Instance.OrbGreenPref);
            addScores(100);
            ClearBonus(true);
            if (CollectBonusSound) {
                CollectBonusSound.Play();
            }
        }
        if (SlotColor1 == ColorBall.Red &&
            SlotColor2 == ColorBall.Red &&
            SlotColor3 == ColorBall.Red) {
            RedActive++;
            OrbFX(GameGUI.Instance.OrbRedPref);
            addScores(200);
            ClearBonus(true);
            if (CollectBonusSound) {
                CollectBonusSound.Play();
            }
        }
        if (SlotColor1 == ColorBall.Yellow &&
            SlotColor2 == ColorBall.Yellow &&
            SlotColor3 == ColorBall.Yellow) {
            YellowActive++;
            OrbFX(GameGUI.Instance.OrbYelowPref);
            addScores(150);
            ClearBonus(true);
            if (CollectBonusSound) {
                CollectBonusSound.Play();
            }
        }
        // Вызвать метод обновления указателя оружия
        UI_Pnl_Pointer.Instance.OnEnable();
        // Cleared after every check, whether or not a triple was awarded.
        BonusFull = false;
    }

    public void OrbFX(GameObject fx)
    {
        // Places the effect at the centre of the slot panel, then refreshes the orb indicators.
        GameObject fx1 = Instantiate(fx);
        fx1.transform.SetParent(GameGUI.Instance.CollectSlots.transform);
        fx1.transform.localPosition = Vector3.zero;
        fx1.transform.localRotation = Quaternion.Euler(Vector3.zero);
        fx1.transform.localScale = Vector3.one;

        OrbReady();
    }

    public void OrbReady()
    {
        // Each indicator shows while its colour's counter is above zero.
        GameGUI.Instance.OrbGreenReady.SetActive(GreenActive > 0);
        GameGUI.Instance.OrbYelowReady.SetActive(YellowActive > 0);
        GameGUI.Instance.OrbRedReady.SetActive(RedActive > 0);
        UI_Pnl_Pointer.Instance.OnEnable(); // Вызвать метод обновления указателя оружия
    }

    private void addScores(int Scores)
    {      
    }   

    private void SetAllColorBall()
    {        
        // Empties all slots, then fills Slot3 and Slot2 with AllColorBall's UI marked as
        // AllCollor.
        ClearBonus(true);
        GameObject Ball = null;
        Ball = Instantiate(AllColorBall.UI);
        SlotColor3 = ColorBall.AllCollor;
        DropBall(Slot3, Ball.transform);
        Ball = Instantiate(AllColorBall.UI);
        SlotColor2 = ColorBall.AllCollor;
        DropBall(Slot2, Ball.transform);
    }

    private void DropBall(RectTransform slot, Transform ball)
    {       
        ball.transform.parent = slot;
        ball.localPosition = Vector3.zero;
        // Scale 100 applies in the slot's local space.
        ball.localScale = new Vector3(100.0f, 100.0f, 100.0f);
    }

    /// <summary>
    /// With ok false, each of the three slots also spawns the red orb effect, so a mismatch shows
    /// three effects.
    /// </summary>
    public void ClearBonus(bool ok = true) {
        clearSlot(Slot1, ok);
        clearSlot(Slot2, ok);
        clearSlot(Slot3, ok);
        SlotColor1 = ColorBall.Black;
        SlotColor2 = ColorBall.Black;
        SlotColor3 = ColorBall.Black;
    }


    void clearSlot(RectTransform rt, bool ok)
    {
        // Destroy takes effect at the end of the frame. Detaching the ball removes it from the
        // slot's children right away.
        for (int i = 0; i < rt.childCount; ++i) {
            Transform tr = rt.GetChild(i);
            Destroy(tr.gameObject);
            tr.parent = null;
        }
        if (!ok) {
            OrbFX(GameGUI.Instance.OrbRedPref);
        }
    }
}
