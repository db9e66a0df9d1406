/*
 * A clickable reward box. The first click plays a sound, sets the animator state and starts a
 * coroutine that waits for the opening delay, awards one prize and shows it under PosPrize. If the
 * loot names a mod that is not yet enabled, that mod is installed into the ship slots. Otherwise
 * one core type is picked by weighted chance, and its count is raised after it has been shown. The
 * box then plays its closing animation, waits and destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class BoxTrophy : MonoBehaviour, IPointerClickHandler {
	public	GameObject			ModPref;
	public	GameObject[]		CorePref;
	public	GameObject			PosPrize;
	public	float				ModTimeShow;
	public	float				CoreTimeShow;
	public	Animator			Anim;
	public	float				OpenTime;
	public	Animator			CloseAnim;
	public	float				CloseTime = 3;
	public	PlaySound			OpenSound;
	public	SpecialLoot			Loot;
	private	int					state;

	IEnumerator show() {
		float t = 0;
		
		// Every wait uses unscaled time, so it keeps running even while Time.timeScale is zero.
		while(t < OpenTime){
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		
		//показываем приз
		Modificator mod = null;
		if(Loot.Mod != ModsType.None) mod = GameEnvironment.DataBase.ModList[(int)Loot.Mod];
		// A mod that is already enabled is not given again; the box falls through to a core drop
		// instead.
		if(mod != null && !mod.Enabled){
			SetupModeOnShip(mod);
			Loot.ok = true;
			GameObject go = Instantiate(ModPref);
			go.transform.parent = PosPrize.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			FinalCheckMod f = go.GetComponent<FinalCheckMod>();
			f.Pic.sprite = mod.Pic;
			f.Description.text = mod.Description();
			t = 0;
			while(t < ModTimeShow){
				t += Time.unscaledDeltaTime;
				yield return null;
			}
		}else{
			CoreLoot c = DropLoot(Loot.Core);
			if(c != null){
				GameObject go = Instantiate(CorePref[(int)c.Type]);
				go.transform.parent = PosPrize.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;

				t = 0;
				while(t < CoreTimeShow){
					t += Time.unscaledDeltaTime;
					yield return null;
				}
				// The count is raised only after the core's display wait has finished.
				GameEnvironment.DataBase.CoreList[(int)c.Type].Count ++;
			}
			Loot.ok = true;
		}
		CloseAnim.SetBool("show", false);
		t = 0;
		while(t < CloseTime){
			t += Time.unscaledDeltaTime;
			yield return null;
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// Picks an entry by weight: rand is drawn from 0 to proc inclusive and walked down the list,
	/// which is sorted from heaviest to lightest. With weights 50, 30 and 20, a rand of 60 passes
	/// the 50 entry, drops to 10 and lands on the 30 entry. An empty array gives null.
	/// </summary>
	public	static CoreLoot DropLoot(CoreLoot[] Core){
		List<CoreLoot> list = new List<CoreLoot>(Core);
		int proc = 0;
		foreach(CoreLoot l in list){
			proc += l.Proc;
		}
		list.Sort( delegate(CoreLoot a, CoreLoot b) { //сортируем по убыванию
			if (a.Proc > b.Proc) return -1;
			if (a.Proc < b.Proc) return 1;
			return 0;
		});
		int rand = Random.Range(0, proc + 1);
		foreach(CoreLoot l in list){
			if(rand <= l.Proc) return l;
			rand -= l.Proc;
		}
		return null;
	}

	public static void SetupModeOnShip(Modificator mod){
		mod.Enabled = true;
		mod.New = true;
		
		int i = 0;
		// A shield goes into each of slots 2, 5 and 8 that is empty, meaning it has no mod or a
		// mod with no name.
		if(mod.Name == "SHIELD"){
			if(GameEnvironment.ShipSlots[2].Mod == null || GameEnvironment.ShipSlots[2].Mod.Name == null || GameEnvironment.ShipSlots[2].Mod.Name == string.Empty){
				GameEnvironment.ShipSlots[2].Mod = mod;
			}
			if(GameEnvironment.ShipSlots[5].Mod == null || GameEnvironment.ShipSlots[5].Mod.Name == null || GameEnvironment.ShipSlots[5].Mod.Name == string.Empty){
				GameEnvironment.ShipSlots[5].Mod = mod;			
			}
			if(GameEnvironment.ShipSlots[8].Mod == null || GameEnvironment.ShipSlots[8].Mod.Name == null || GameEnvironment.ShipSlots[8].Mod.Name == string.Empty){
				GameEnvironment.ShipSlots[8].Mod = mod;			
			}
		}else{
			bool ok = false;
			// Slots are walked in groups of three, and ok resets for each group. The mod therefore
			// goes into the first empty slot that fits it in every group.
			foreach(ModSlot slot in GameEnvironment.ShipSlots){
				if(slot.Mod == null || slot.Mod.Name == null || slot.Mod.Name == string.Empty){
					if(slot.Fit(mod) && !ok){
						slot.Mod = mod;		
						ok = true;
					}
				}
				i++;
				if(i == 3){ //пропускаем щит
					i = 0;
					ok = false;
				}		
			}
		}
	}
	#region IPointerClickHandler implementation
	public void OnPointerClick (PointerEventData eventData) {
		// State 3 is set on the first click; it drives the animator and also blocks any further
		// clicks.
		if(state == 3) return;
		OpenSound.Play();
		state = 3;
		Anim.SetInteger("state", state);
		StartCoroutine(show());

	}
	#endregion
}
