/*
 * A box button priced in crystals. Short of crystals, a click flashes the counter and a red push,
 * then opens the crystal shop after a second. Otherwise it deducts CrystalPrice at once, plays a
 * push effect and grants the contents 0.3 s later. Start marks the box sold out, and GetPrize
 * calls it again so the mark updates after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UI_Btn_IAP_Box : MonoBehaviour,IPointerClickHandler
{
	public Text Price;
	public Text Title;
	public Text Description;
	public bool RareCore;
	public bool FireFly;
	public string[] MaxMods;
	public string[] RandomMods;
	public GameObject SoldOut;
	public int CrystalPrice;
	public GameObject PushPrefab;
	void Start () 
	{
		// && binds first: sold out when FireFly is set and ship slot 2 is not 0, or when every
		// random mod is already enabled.
		if(FireFly && (int)GameEnvironment.HShipStatus[2] != 0 || HasRandomMods())
			{
				if(SoldOut) SoldOut.SetActive(true);
			}
	}
	
	private bool HasRandomMods()
	{
		// An empty RandomMods list never counts as sold out.
		if(RandomMods.Length == 0) return false;
		foreach (var item in RandomMods) 
		{
			if(!GameEnvironment.GetMod(item).Enabled)
			{
				return false;
			}
		}
		return true;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(GameEnvironment.Crystals < CrystalPrice)
		{
			UI_Pnl_Top.CrystalRedShow();
			StartCoroutine(RedPush());
			return;
		}
		// Crystals leave before the prize is granted; GetPrize saves both together.
		GameEnvironment.Crystals -= CrystalPrice;
		MainGUI.Instance.UpdateData();
		StartCoroutine(StartBuy());
	}

	private IEnumerator RedPush()
	{
		UI_Wnd_IAP.Instance.RedPush(transform);
		float t = .0f;
		while (t < 1) 
		{
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		UI_Wnd_IAP.Instance.OpenCrystalShop(CrystalShopOpen.BoxShop);
	}

	private IEnumerator StartBuy()
	{
		// Each purchase keeps its own push, so a quick second click does not leave the first one
		// behind.
		GameObject Push = GameEnvironment.Instantiate_IAP_FX(PushPrefab, transform);
		Animator anim = Push.GetComponent<Animator>();
		float t = .0f;
		while (t < .3f) 
		{
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		anim.SetBool("show",false);
		GetPrize();
		t = .0f;
		while (t < .3f) 
		{
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		Destroy(Push);
	}

	private void GetPrize()
	{
		if(RareCore)
		{
			// Adds 10 cores to the rare entry.
			GameEnvironment.DataBase.CoreList[(int)CoreType.Rare].Count += 10;
		}
		if(RandomMods.Length > 0)
		{
			List<Modificator> mods = new List<Modificator>();
			foreach (var item in RandomMods) 
			{
				Modificator m = GameEnvironment.GetMod(item);
				// Only mods not yet enabled can be drawn; if all are enabled, nothing is granted
				// from this list.
				if(m.Enabled) continue;
				mods.Add(m);
			}
			if(mods.Count > 0)
			{
				// Random.Range with ints excludes the upper bound, so every index can be picked.
				Modificator m = mods[Random.Range(0,mods.Count)];
				BoxTrophy.SetupModeOnShip(m);
			}
		}
		if(FireFly) GameEnvironment.HShipStatus[2] = HangarShipStatus.Equip;
		if(MaxMods.Length > 0)
		{
			foreach (var item in MaxMods) 
			{
				Modificator m = GameEnvironment.GetMod(item);
				BoxTrophy.SetupModeOnShip(m);
			}
		}
		GameEnvironment.Save();
		MainGUI.Instance.UpdateData();
		UI_Core[] Core = FindObjectsOfType<UI_Core>();
		if(Core != null)
		{
			foreach (var item in Core) 
			{
				item.UpdateData();
			}
		}
		UI_Hungar_Pnl_Ship[] ship = FindObjectsOfType<UI_Hungar_Pnl_Ship>();
		if(ship != null)
		{
			foreach (var item in ship) 
			{
				// Each hangar panel re-reads the status at its own idx, picking up the FireFly
				// change.
				item.SetStatus(GameEnvironment.HShipStatus[item.idx]);
			}
		}
		if(UI_Hungar_slider.Instance) UI_Hungar_slider.Instance.UpdateInfoPanel(true);
		Start();
	}
}
