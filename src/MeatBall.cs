/*
 * Gives this ship three special abilities, fired from the GUI's green, yellow and red buttons or
 * automatically when ShipContol's matching counter reaches 2. Each use spends one charge and sets
 * the shared ShipContol.BonusUsed flag, so specials never overlap. A special then runs either a
 * stepped heal or a timed swap from the ship's own OrdinarTurrets array to the GoTurrets2 or
 * GoTurrets3 set. Start sums the equipped slot mods and passes the totals to
 * ShipContol.AddModsTurrets for each Turret on both sets. OnDisable stops any running special and
 * puts the turrets, effects and flag back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MeatBall : MonoBehaviour
{
    //=========Specials==================

    public Turret[] OrdinarTurrets;
    
    public Animator SuperAnim;
    public Animator HealAnim;

    public GameObject GoTurrets2;
    public float Time2;

    public GameObject GoTurrets3;
    public float Time3;

    // Sounds:-----
    public PlaySound SoundSuper1;
    public PlaySound SoundSuper2;
    public PlaySound SoundSuper3;
    
    //---------------------------------------
    private Button GreenB;
    private Button YellowB;
    private Button RedB;

    private UnityEngine.Events.UnityAction S1;
    private UnityEngine.Events.UnityAction S2;
    private UnityEngine.Events.UnityAction S3;
    
    // for the legenda ship Mods
    private float rofAdd;
    /// <summary>
    /// Holds, with rofAdd, the summed Rate and Damage of every equipped mod's current grade, built
    /// once in Start.
    /// </summary>
    private float dmgAdd;

    void Start()
    {
        GreenB = GameGUI.Instance.GreenB;
        YellowB = GameGUI.Instance.YellowB;
        RedB = GameGUI.Instance.RedB;
        
        // These fill the S1..S3 fields; OnDestroy clears every listener on the buttons instead.
        S1 = () => Special1();
        S2 = () => Special2();
        S3 = () => Special3();
        
        GreenB.onClick.AddListener(S1);
        YellowB.onClick.AddListener(S2);
        RedB.onClick.AddListener(S3);
        
        
        GoTurrets2.SetActive(false);
        GoTurrets3.SetActive(false);
        //======================
        foreach (var s in ShipContol.Instance.Slots)
        {
            if (s.Mod == null) continue;
            
            // Grade is indexed with CurrentGrade - 1, so CurrentGrade must be at least 1 and at
            // most Grade.Length.
            rofAdd += s.Mod.Grade[s.Mod.CurrentGrade - 1].Rate;
            dmgAdd += s.Mod.Grade[s.Mod.CurrentGrade - 1].Damage;
        }        
     
        float GrowTime;
		float GrowDamage;
    	// Both special sets take the bonuses here, only for Turret components on the set objects
    	// themselves; the Grow outputs are thrown away.
    	foreach(var t in  GoTurrets2.GetComponents<Turret>())
			ShipContol.AddModsTurrets(rofAdd, dmgAdd,t, out GrowTime, out GrowDamage);
		foreach(var t in  GoTurrets3.GetComponents<Turret>())
			ShipContol.AddModsTurrets(rofAdd, dmgAdd, t, out GrowTime, out GrowDamage);
    }

    void Update()
    {
        // A counter at 2 fires its special without a click, and each successful call lowers it to
        // 1. While another special holds BonusUsed, the call returns early and is retried every
        // frame.
        if (ShipContol.GreenActive == 2) Special1();
        if (ShipContol.YellowActive == 2) Special2();
        if (ShipContol.RedActive == 2) Special3();
    }

    void OnDestroy()
    {
        if (GreenB) GreenB.onClick.RemoveAllListeners();
        if (YellowB) YellowB.onClick.RemoveAllListeners();
        if (RedB) RedB.onClick.RemoveAllListeners();
    }

    public void OnDisable()
    {
        if (SoundSuper1) SoundSuper1.Stop();
        if (SoundSuper2) SoundSuper2.Stop();
        if (SoundSuper3) SoundSuper3.Stop();

        // Because StopAllCoroutines skips the coroutine endings, the flag, turrets and effects are
        // reset here directly.
        ShipContol.BonusUsed = false;
        StopAllCoroutines();

        // Restores the ordinary turrets that a yellow or red special may have disabled.
        Activate(OrdinarTurrets);


        GoTurrets2.SetActive(false);
        GoTurrets3.SetActive(false);

        if (ShipContol.Instance.FxLst != null)
            foreach (var fx in ShipContol.Instance.FxLst) fx.SetActive(false);
    }


    public void Special1()
    {
        // Returns with no charge left or with a special already running.
        if (ShipContol.GreenActive == 0 || ShipContol.BonusUsed) return;
        
        ShipContol.GreenActive--;
        ShipContol.Instance.OrbReady();
        if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.DisableSpecial();
        ShipContol.BonusUsed = true;
        StartCoroutine(RegenHealth());
    }
    /// <summary>
    /// With these defaults the heal adds 5 ten times, 0.1 seconds apart, up to 50 health over about
    /// one second.
    /// </summary>
    public int HealthRegen = 5;
    public float RegenTimer = 0.1f;
    public int RegenCount = 10;  
    public float DelayTimeHealOf = 0.2f;
    IEnumerator RegenHealth()
    {
        if (SoundSuper1) SoundSuper1.Play();
        SuperAnim.SetBool("stateG", true);
        HealAnim.gameObject.SetActive(true);
        HealAnim.SetBool("on", true);
        for (int i = 0; i < RegenCount; i++)
        {
            ShipContol.Instance._health += HealthRegen;
            // Caps health at the ship's maximum after each tick.
            ShipContol.Instance._health = Mathf.Min(ShipContol.Instance._health, ShipContol.Instance.Health);
            yield return new WaitForSeconds(RegenTimer);
        }
        HealAnim.SetBool("on", false);
        SuperAnim.SetBool("stateG", false);

        // Lets HealAnim finish its "on" false transition before its object is deactivated.
        yield return new WaitForSeconds(DelayTimeHealOf);
        HealAnim.gameObject.SetActive(false);
        if (SoundSuper1) SoundSuper1.Stop();
        
        // Frees the flag for the next special and re-enables the pointer panel hidden by Special1.
        ShipContol.BonusUsed = false;
         if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.OnEnable();
    }



    public void Special2()
    {
        if (ShipContol.YellowActive == 0 || ShipContol.BonusUsed) return;
        ShipContol.YellowActive--;
        ShipContol.Instance.OrbReady();
        if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.DisableSpecial();
        ShipContol.BonusUsed = true;
        StartCoroutine(Turret2());
    }

    IEnumerator Turret2()
    {
        if (SoundSuper2) SoundSuper2.Play();
        SuperAnim.SetBool("stateY", true);
        // The ordinary turrets stop firing while GoTurrets2 takes over for Time2 seconds.
        DeActivate(OrdinarTurrets);
        GoTurrets2.SetActive(true);
        // If the ship is disabled during this wait, OnDisable performs the restore below.
        yield return new WaitForSeconds(Time2);
        SuperAnim.SetBool("stateY", false);
        Activate(OrdinarTurrets);
        GoTurrets2.SetActive(false);
        if (SoundSuper2) SoundSuper2.Stop();
        
        ShipContol.BonusUsed = false;
         if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.OnEnable();
    }


    public void Special3()
    {
        if (ShipContol.RedActive == 0 || ShipContol.BonusUsed) return;
        ShipContol.RedActive--;
        ShipContol.Instance.OrbReady();
        if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.DisableSpecial();
        ShipContol.BonusUsed = true;
        StartCoroutine(Turret3());
    }

    IEnumerator Turret3()
    {
        if (SoundSuper3) SoundSuper3.Play();
        SuperAnim.SetBool("stateR", true);
        DeActivate(OrdinarTurrets);
        GoTurrets3.SetActive(true);
        yield return new WaitForSeconds(Time3);
        SuperAnim.SetBool("stateR", false);
        Activate(OrdinarTurrets);
        GoTurrets3.SetActive(false);
        if (SoundSuper3) SoundSuper3.Stop();
        
        ShipContol.BonusUsed = false;
         if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.OnEnable();
    }


    /// <summary>
    /// Toggles only each Turret's enabled flag; a null entry in the array would throw here.
    /// </summary>
    void DeActivate(Turret[] ta)
    {
        foreach (var t in ta)
            t.enabled = false;
    }

    void Activate( Turret[] ta)
    {
        foreach (var t in ta)
            t.enabled = true;
    }


}
