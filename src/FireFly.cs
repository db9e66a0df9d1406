/*
 * Gives this ship three special abilities, fired from the GUI's green, yellow and red buttons or
 * automatically when ShipContol's matching counter reaches 2. Each special spends one charge from
 * its counter and sets ShipContol.BonusUsed so no other special starts while it runs. It then runs
 * a coroutine: a timed heal, or swapping the ship's original turrets for the GoTurrets2 or
 * GoTurrets3 set. Start sums the equipped slot mods and applies them to both turret sets.
 * OnDisable undoes whatever a special that was cut short left behind.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FireFly : MonoBehaviour
{
    //=========Specials==================
    public Animator SuperAnim;
    public Animator HealAnim;

    public GameObject GoTurrets2;
    public float Time2;

    /// <summary>
    /// Must carry a SuperPowerFireFly component, whose Time and Damage Start scales by the mod
    /// totals.
    /// </summary>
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
    /// Together with rofAdd, holds the summed Rate and Damage of every equipped mod's current
    /// grade, used as percentages.
    /// </summary>
    private float dmgAdd;

    void Start()
    {
        GreenB = GameGUI.Instance.GreenB;
        YellowB = GameGUI.Instance.YellowB;
        RedB = GameGUI.Instance.RedB;
        
        // These fill the S1..S3 fields; OnDestroy removes the listeners with RemoveAllListeners.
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
            
            // CurrentGrade is read as 1-based, so grade 1 reads Grade[0]; it must lie between 1
            // and Grade.Length.
            rofAdd += s.Mod.Grade[s.Mod.CurrentGrade - 1].Rate;
            dmgAdd += s.Mod.Grade[s.Mod.CurrentGrade - 1].Damage;
        }        
     
        float GrowTime;
		float GrowDamage;
        // Only Turret components on GoTurrets2 itself are adjusted, not those on its children; the
        // GrowTime and GrowDamage outputs are discarded.
        foreach(var t in  GoTurrets2.GetComponents<Turret>())
			ShipContol.AddModsTurrets(rofAdd, dmgAdd,t, out GrowTime, out GrowDamage);
    	
    	var superTurret = GoTurrets3.GetComponent<SuperPowerFireFly>();
    	// Time shrinks and Damage grows by the percentages, e.g. Time 10 with rofAdd 20 becomes 10
    	// - 0.1 * 20 = 8, and Damage 50 with dmgAdd 10 becomes 55.
    	superTurret.Time -= superTurret.Time / 100f * rofAdd;
        superTurret.Damage += superTurret.Damage / 100f * dmgAdd;

    }

    void Update()
    {
        // A counter at 2 fires its special without a click, and the decrement inside brings it to
        // 1. While BonusUsed is set the special returns early, so the check repeats each frame
        // until the running special ends.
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

        // Stopping the coroutines skips their tails, so this method restores the flag, the turrets
        // and the effects itself.
        ShipContol.BonusUsed = false;
        StopAllCoroutines();

        Activate(ShipContol.Instance.OriginalTurrets);

        GoTurrets2.SetActive(false);
        GoTurrets3.SetActive(false);

        if (ShipContol.Instance.FxLst != null)
            foreach (var fx in ShipContol.Instance.FxLst) fx.SetActive(false);
            
        
    }


    public void Special1()
    {
        // Returns when no charge is left or any special, on any ship sharing ShipContol, is still
        // running.
        if (ShipContol.GreenActive == 0 || ShipContol.BonusUsed) return;
        
        ShipContol.GreenActive--;
        ShipContol.Instance.OrbReady();
        if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.DisableSpecial();
        ShipContol.BonusUsed = true;
        StartCoroutine(RegenHealth());
    }
    /// <summary>
    /// With these defaults the heal adds 50 three times, one second apart, up to 150 health capped
    /// at ShipContol.Instance.Health.
    /// </summary>
    public int HealthRegen = 50;
    public float RegenTimer = 1f;
    public int RegenCount = 3;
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
            // Clamps each tick to the maximum, so healing at full health changes nothing.
            ShipContol.Instance._health = Mathf.Min(ShipContol.Instance._health, ShipContol.Instance.Health);
            yield return new WaitForSeconds(RegenTimer);
        }
        HealAnim.SetBool("on", false);
        SuperAnim.SetBool("stateG", false);

        // Gives HealAnim time to play its "on" false state before its object is hidden.
        yield return new WaitForSeconds(DelayTimeHealOf);
        HealAnim.gameObject.SetActive(false);
        if (SoundSuper1) SoundSuper1.Stop();
        
        // Clearing the flag and re-enabling the pointer panel mirror what Special1 did before the
        // coroutine started.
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
        // Only the Turret components are disabled; their game objects stay active.
        DeActivate(ShipContol.Instance.OriginalTurrets);
        GoTurrets2.SetActive(true);
        yield return new WaitForSeconds(Time2);
        SuperAnim.SetBool("stateY", false);
        Activate(ShipContol.Instance.OriginalTurrets);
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
        DeActivate(ShipContol.Instance.OriginalTurrets);
        GoTurrets3.SetActive(true);
        // If the ship is disabled during this wait, OnDisable re-enables the original turrets and
        // hides GoTurrets3 instead.
        yield return new WaitForSeconds(Time3);
        SuperAnim.SetBool("stateR", false);
        Activate(ShipContol.Instance.OriginalTurrets);
        GoTurrets3.SetActive(false);
        if (SoundSuper3) SoundSuper3.Stop();
        
        ShipContol.BonusUsed = false;
       if(UI_Pnl_Pointer.Instance)
			UI_Pnl_Pointer.Instance.OnEnable();
    }


    /// <summary>
    /// Used in pairs with Activate; every array entry must be non-null.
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
