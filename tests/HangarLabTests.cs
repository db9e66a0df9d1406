/*
 * Drives the menu's lab and hangar through their UI handlers, calling the pointer and drag methods
 * directly with a bare PointerEventData and a simulated mouse. It then checks what mod cards, the
 * forge, core stacks and reward boxes show, and what they write back into GameEnvironment's slots
 * and its mod and core lists. Every test boots a fresh save folder first, since Mods and CoreList
 * are shared static data that tests change before opening a window. Reward boxes are placed from a
 * prefab, given loot and clicked, then followed through their timed reveal and removal.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

public class HangarLabTests
{
	static Modificator[] Mods { get { return GameEnvironment.DataBase.ModList; } }
	/// <summary>
	/// Only pointerDrag is set, to the dragged object when a drop is tested.
	/// </summary>
	static PointerEventData Pointer(GameObject drag = null) { return new PointerEventData(null) { pointerDrag = drag }; }

	// The menu scene, then its Lab button.
	static UI_Wnd_Lab OpenLab()
	{
		MainMenu.Open();
		MainGUI.Instance.Lab();
		Engine.Step();
		return UI_Wnd_Lab.Instance;
	}

	/// <summary>
	/// A missing path makes Find return null, so the GetComponent call fails with a null reference.
	/// </summary>
	static T Part<T>(Component root, string path) where T : Component
	{
		return root.transform.Find(path).GetComponent<T>();
	}

	static int Count<T>() where T : Object { return Object.FindObjectsOfType<T>().Length; }

	[Fact]
	public void ModCardShowsItsModAndOpensItsInfoOrTheNotAvailablePopup()
	{
		GameRun.Boot(GameRun.NewFolder());
		Modificator rail = Mods[0];
		rail.Enabled = true;
		rail.New = true;
		rail.Points = 30;   // thresholds 0/10/25/45: grade 3, half way to the fourth
		UI_Wnd_Lab lab = OpenLab();

		UI_Mod card = Part<UI_Mod>(lab, "Mods/Mod 1");
		Assert.Same(rail, card.Mod);
		Assert.Same(rail.Pic, card.ForgePic.sprite);
		// Three of the five grade marks are lit, and only the first slot-type mark is shown.
		Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(card.ActiveGrade, g => g.activeSelf));
		Assert.Equal(0.45f, card.Progress.fillAmount, 3);
		Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(card.SlotTypeLst, g => g.activeSelf));
		Assert.True(card.EnabledMod.activeSelf && !card.DisabledMod.activeSelf && card.New.activeSelf);
		UI_Mod shield = Part<UI_Mod>(lab, "Mods/Mod 7");
		// Mod 7 is not owned, so it shows the disabled look; its slot type is the fourth mark.
		Assert.True(shield.DisabledMod.activeSelf && shield.SlotTypeLst[3].activeSelf);

		card.OnPointerClick(Pointer());
		Engine.Step();
		UI_Hungar_ModInfo info = UI_Mod.LabInfo.GetComponent<UI_Hungar_ModInfo>();
		Assert.Same(rail, info.Mod);
		// Clicking an owned card opens its info with the name of its current grade and clears both
		// its new flag and its badge.
		Assert.Equal("RAILGUN 1", info.Name.text);
		Assert.Equal("Rate of fire +10%\nDamage +10%", info.Description.text);
		Assert.False(rail.New || card.New.activeSelf);

		int popups = Count<UI_Pnl_Info>();
		shield.OnPointerClick(Pointer());
		Engine.Step();
		// Clicking a mod the player lacks opens one more info popup and no second mod info.
		Assert.Equal(popups + 1, Count<UI_Pnl_Info>());
		Assert.Single(Object.FindObjectsOfType<UI_Hungar_ModInfo>());

		GameRun.Press(lab, "Close");
		Engine.Step();
		// Unity's overloaded == reports a destroyed object as null, which is how the close is
		// seen.
		Assert.True(lab == null);
	}

	[Fact]
	public void DraggingAModCardMovesItAndItEasesBack()
	{
		GameRun.Boot(GameRun.NewFolder());
		Mods[0].Enabled = true;
		UI_Wnd_Lab lab = OpenLab();
		UI_Mod card = Part<UI_Mod>(lab, "Mods/Mod 1");
		UI_Mod shield = Part<UI_Mod>(lab, "Mods/Mod 7");
		Vector3 home = card.transform.localPosition;

		Engine.SetMouse(new Vector3(100, 100, 0), true);
		Engine.Step();
		card.OnBeginDrag(Pointer());
		Engine.SetMouse(new Vector3(160, 140, 0), true);
		Engine.Step();
		card.OnDrag(Pointer());
		// The card moves by the mouse delta (60, 40) and stops blocking raycasts, so a target
		// under it can take the drop.
		Assert.Equal(home + new Vector3(60, 40, 0), card.transform.localPosition);
		Assert.False(card.GetComponent<CanvasGroup>().blocksRaycasts);
		// With no mod in the forge the selector it shows hides itself at once.
		Assert.False(lab.Selector.activeSelf);

		card.OnEndDrag(Pointer());
		Engine.RunSeconds(2);
		// Two seconds after release it has eased back to its start and blocks raycasts again.
		Assert.Equal(home, card.transform.localPosition);
		Assert.True(card.GetComponent<CanvasGroup>().blocksRaycasts);

		// A mod the player lacks cannot be dragged.
		Vector3 shieldHome = shield.transform.localPosition;
		shield.OnBeginDrag(Pointer());
		shield.OnDrag(Pointer());
		Assert.Equal(shieldHome, shield.transform.localPosition);
	}

	[Fact]
	public void HangarShowsShipStatusAndADroppedModCard()
	{
		GameRun.Boot(GameRun.NewFolder());
		GameEnvironment.HShipStatus[1] = HangarShipStatus.Equip;
		Mods[0].Grade[0].Point = 5;   // a first grade the mod has not reached yet
		MainMenu.Open();
		var tab = new GameObject("Ships tab");
		tab.SetActive(false);
		Object.DontDestroyOnLoad(tab);
		MainGUI.Instance.ShowHungar(tab);
		// The hangar scene loads within 1.2 s; the tab passed in survives the load and is shown
		// once the hangar starts.
		Engine.RunSeconds(1.2f);
		Assert.Equal("hungar", Application.loadedLevelName);
		// The hangar scene's objects.
		Object.Instantiate(Resources.Load("Hangar/Hangar"));
		Engine.Step();
		UI_Hungar hangar = UI_Hungar.Instance;
		Assert.True(tab.activeSelf);

		string[] shown = { "Equiped", "Equip", "Buy" };
		for (int i = 0; i < 3; i++)
		{
			Transform ship = hangar.transform.Find("Ships/Ship " + (i + 1));
			foreach (string s in new[] { "Buy", "Equip", "Equiped", "Lock" })
				Assert.Equal(s == shown[i], ship.Find(s).gameObject.activeSelf);
		}
		Assert.Equal("SHIELD 1", Part<Text>(hangar, "Slider/Slot 3").text);

		Assert.Equal("ROF 5%\nDMG 5%", Part<Text>(hangar, "Mods/Mod 1/Text").text);
		UI_Mod shieldCard = Part<UI_Mod>(hangar, "Mods/Mod 7");
		Assert.Equal("SHLD 8%", Part<Text>(shieldCard, "Text").text);
		UI_ModInfo_drop drop = Part<UI_ModInfo_drop>(hangar, "Mod Info/Drop");
		// Dropping a card on the info panel shows that mod, Mods[6], with its name and
		// description.
		drop.OnDrop(Pointer(shieldCard.gameObject));
		Assert.Same(Mods[6], hangar.ModInfo.Mod);
		Assert.Equal("SHIELD", hangar.ModInfo.Name.text);
		Assert.Equal("Shield +8%", hangar.ModInfo.Description.text);

		// Something dropped that is not a mod card leaves the info as it is.
		drop.OnDrop(Pointer(hangar.transform.Find("Ships/Ship 1").gameObject));
		Assert.Same(Mods[6], hangar.ModInfo.Mod);

		// The hangar teaches that drag: a pointer goes from a mod card to the info panel.
		var drag = hangar.GetComponentInChildren<UI_DragDropTutorial>();
		Engine.RunSeconds(1.5f);
		Assert.True(drag.Pos.position.x > drag.GetPos.position.x);
		drag.Done = true;
		Engine.RunSeconds(1.2f);
		Assert.True(drag == null);

		// Equipping ship 2 moves ship 1 back to equippable and shows its Equip button; Next and
		// Prev step through the info pages.
		GameRun.Press(hangar, "Ships/Ship 2/Equip");
		Assert.Equal(new[] { HangarShipStatus.Equip, HangarShipStatus.Equiped, HangarShipStatus.Buy }, GameEnvironment.HShipStatus);
		Assert.True(hangar.transform.Find("Ships/Ship 1/Equip").gameObject.activeSelf);
		GameRun.Press(hangar, "Slider/Next");
		Assert.True(hangar.transform.Find("Slider/Info 2").gameObject.activeSelf);
		GameRun.Press(hangar, "Slider/Prev");
		Assert.True(hangar.transform.Find("Slider/Info 1").gameObject.activeSelf);

		GameRun.Press(hangar, "Back");
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(hangar == null);
		// Back returns to MainMenu, where the ship picture shows the second ship.
		Assert.Equal("Ships/Ship2", MainGUI.Instance.ShipPic.sprite.name);
	}

	[Fact]
	public void AWonModIsFittedIntoEmptySlotsThatTakeItAndSaved()
	{
		string folder = GameRun.NewFolder();
		GameRun.Boot(folder);
		MainMenu.Open();
		ModSlot[] slots = GameEnvironment.ShipSlots;
		// Slots run three per ship, so emptying 0, 1, 3, 5 and 7 leaves free slots on all three
		// ships.
		foreach (int i in new[] { 0, 1, 3, 5, 7 }) slots[i].Mod = null;
		Modificator blaster = Mods[3];

		BoxTrophy.SetupModeOnShip(blaster);
		Assert.True(blaster.Enabled && blaster.New);
		// One copy per ship, each in its first empty triangle slot.
		Assert.Same(blaster, slots[0].Mod);
		// Slot 1 stays empty because ship 0 already took its copy in slot 0.
		Assert.Null(slots[1].Mod);
		Assert.Same(blaster, slots[3].Mod);
		Assert.Same(blaster, slots[7].Mod);
		// The current ship's controller holds the same slot objects, so a fitted mod shows there
		// without being copied.
		Assert.Same(slots[0], GameEnvironment.CurrentShip.GetComponent<ShipContol>().Slots[0]);

		BoxTrophy.SetupModeOnShip(Mods[6]);
		// The shield goes into ship 1's remaining empty slot, and the filled slot 2 keeps its mod.
		Assert.Same(Mods[6], slots[5].Mod);
		Assert.Equal("SHIELD 1", slots[2].Mod.Name);

		// No ship has a square slot: the mod is owned but fitted nowhere.
		var square = new Modificator { Name = "SQUARE", Type = SlotType.Quad, Grade = new ModGrade[0] };
		BoxTrophy.SetupModeOnShip(square);
		Assert.True(square.Enabled);
		Assert.DoesNotContain(slots, s => s.Mod == square);
		Assert.Null(slots[1].Mod);

		GameEnvironment.Save();
		GameRun.Boot(folder);
		MainMenu.Open();
		Engine.Step(5);
		// Saving and booting the same folder reads back the fitted mods, the slot left empty and
		// the owned and new flags.
		Assert.Equal("BLASTER 2", GameEnvironment.ShipSlots[0].Mod.Name);
		Assert.Equal("SHIELD", GameEnvironment.ShipSlots[5].Mod.Name);
		Assert.Null(GameEnvironment.ShipSlots[1].Mod);
		Assert.True(Mods[3].Enabled && Mods[3].New);
	}

	[Fact]
	public void CoreStacksShowTheirCountsDragACopyAndOpenTheirInfo()
	{
		GameRun.Boot(GameRun.NewFolder());
		GameEnvironment.DataBase.CoreList[0].Count = 3;
		UI_Wnd_Lab lab = OpenLab();
		UI_Core core = Part<UI_Core>(lab, "Cores/Core 1");
		// Core 1 shows the count set here; the others show the starting counts 0, 1 and 0.
		Assert.Equal(new[] { "3", "0", "1", "0" }, Array.ConvertAll(lab.transform.Find("Cores").GetComponentsInChildren<UI_Core>(), c => c.Count.text));

		Engine.SetMouse(new Vector3(100, 100, 0), true);
		Engine.Step();
		core.OnBeginDrag(Pointer());
		Engine.SetMouse(new Vector3(130, 80, 0), true);
		Engine.Step();
		core.OnDrag(Pointer());
		UI_Core[] all = Object.FindObjectsOfType<UI_Core>();
		UI_Core copy = Array.Find(all, c => c.DragInstance);
		// Dragging a non-empty stack adds a fifth UI_Core, a copy with no count that follows the
		// mouse delta (30, -20), while the core's UI stays the original stack.
		Assert.Equal(5, all.Length);
		Assert.Equal("", copy.Count.text);
		Assert.Equal(core.transform.localPosition + new Vector3(30, -20, 0), copy.transform.localPosition);
		Assert.Same(core, GameEnvironment.DataBase.CoreList[0].UI);

		Engine.SetMouse(new Vector3(130, 80, 0), false);
		core.OnEndDrag(Pointer());
		Engine.Step();
		// Releasing the drag removes the copy.
		Assert.Equal(4, Count<UI_Core>());
		// An empty stack gives no copy.
		Part<UI_Core>(lab, "Cores/Core 2").OnBeginDrag(Pointer());
		Assert.Equal(4, Count<UI_Core>());

		core.OnPointerClick(Pointer());
		Engine.Step();
		Assert.Contains(Object.FindObjectsOfType<UI_Pnl_Info>(), p => p.name.StartsWith("Core Info"));
	}

	[Fact]
	public void ForgeSelectorDrawsItsLineFromTheForgedModWhileACardIsDragged()
	{
		GameRun.Boot(GameRun.NewFolder());
		Mods[0].Enabled = true;
		Mods[0].EndTime = DateTime.Now.AddHours(1).Ticks;
		UI_Wnd_Lab lab = OpenLab();
		UI_Mod card = Part<UI_Mod>(lab, "Mods/Mod 1");
		// An EndTime an hour ahead puts the mod in the forge, and the selector stays hidden until
		// a card is dragged.
		Assert.Same(card, UI_Forge.ActiveMod);
		Assert.False(lab.Selector.activeSelf);

		card.OnBeginDrag(Pointer());
		Engine.Step();
		var sel = lab.Selector.GetComponent<UI_Forge_Selector>();
		Assert.True(lab.Selector.activeSelf);
		// The selector starts at the dragged card, and its line measures about 937.4 - 150 =
		// 787.4.
		Assert.Equal(card.transform.localPosition, sel.transform.localPosition);
		// Card at (-520, 180), forge at (400, 0), less the forge radius 150.
		Assert.Equal(Mathf.Sqrt(920 * 920 + 180 * 180) - 150, sel.LineTransform.sizeDelta.y, 2);
		card.OnEndDrag(Pointer());
		Engine.Step();
		Assert.False(lab.Selector.activeSelf);

		// Within two frames of EndTime passing, the forge lets the mod go, resets EndTime to 0 and
		// keeps the selector hidden.
		Mods[0].EndTime = DateTime.Now.Ticks - 1;
		Engine.Step(2);
		Assert.True(UI_Forge.ActiveMod == null);
		Assert.Equal(0, Mods[0].EndTime);
		Assert.False(lab.Selector.activeSelf);
	}

	/// <summary>
	/// The loot is set before the box's first frame runs, and a click then opens it; the box is
	/// returned while still animating.
	/// </summary>
	static BoxTrophy PlaceBox(ModsType mod, params CoreLoot[] cores)
	{
		MainMenu.Open();
		var box = ((GameObject)Object.Instantiate(Resources.Load("Lab/Box Trophy"))).GetComponent<BoxTrophy>();
		box.Loot.Mod = mod;
		box.Loot.Core = cores;
		Engine.Step();
		box.OnPointerClick(Pointer());
		return box;
	}

	[Fact]
	public void RewardBoxGivesItsModWhenThePlayerLacksIt()
	{
		GameRun.Boot(GameRun.NewFolder());
		GameEnvironment.ShipSlots[4].Mod = null;
		BoxTrophy box = PlaceBox(ModsType.SHIELD_BLASTER, new CoreLoot { Type = CoreType.Rare, Proc = 10 });
		// The click sets the animator state to 3; by 1.1 s the prize shows the mod's picture and
		// description.
		Assert.Equal(3, box.Anim.GetInteger("state"));
		Engine.RunSeconds(1.1f);

		Modificator mod = Mods[(int)ModsType.SHIELD_BLASTER];
		FinalCheckMod shown = box.PosPrize.GetComponentInChildren<FinalCheckMod>();
		Assert.Same(mod.Pic, shown.Pic.sprite);
		Assert.Equal("Rate of fire +6%\nShield +6%", shown.Description.text);
		// A mod the player lacked is given, fitted into the emptied slot 4 and marked delivered,
		// while no core is added to the fourth stack.
		Assert.True(mod.Enabled && mod.New && box.Loot.ok);
		Assert.Same(mod, GameEnvironment.ShipSlots[4].Mod);
		Assert.Equal(0, GameEnvironment.DataBase.CoreList[3].Count);

		Engine.RunSeconds(3);
		// The box removes itself within three more seconds.
		Assert.True(box == null);
	}

	[Fact]
	public void RewardBoxOfAnOwnedModGivesTheHeaviestCore()
	{
		GameRun.Boot(GameRun.NewFolder());
		Mods[(int)ModsType.SHIELD].Enabled = true;
		UnityEngine.Random.InitState(5);
		// Sorted heaviest first, the weight-0 core can never be drawn.
		BoxTrophy box = PlaceBox(ModsType.SHIELD, new CoreLoot { Type = CoreType.Common, Proc = 0 }, new CoreLoot { Type = CoreType.Rare, Proc = 10 });
		box.OnPointerClick(Pointer());   // a second click is ignored
		Engine.RunSeconds(1.1f);
		// The one prize shown is Core 4, but it is only counted later: at about 2.6 s the fourth
		// stack rises to 1, the loot is marked delivered, the close animation ends and the owned
		// mod loses its new flag.
		Assert.Equal("Prize Core 4(Clone)", box.PosPrize.transform.GetChild(0).name);
		Assert.Equal(1, box.PosPrize.transform.childCount);
		Assert.Equal(0, GameEnvironment.DataBase.CoreList[3].Count);
		Assert.False(box.Loot.ok);

		Engine.RunSeconds(1.5f);
		Assert.Equal(1, GameEnvironment.DataBase.CoreList[3].Count);
		Assert.Equal(0, GameEnvironment.DataBase.CoreList[0].Count);
		Assert.True(box.Loot.ok);
		Assert.False(box.CloseAnim.GetBool("show"));
		Assert.False(Mods[(int)ModsType.SHIELD].New);
		Engine.RunSeconds(1.1f);
		Assert.True(box == null);
	}

	[Fact]
	public void DropLootDrawsByWeightHeaviestFirst()
	{
		UnityEngine.Random.InitState(1);
		var loot = new[] { new CoreLoot { Type = CoreType.Common, Proc = 1 }, new CoreLoot { Type = CoreType.Rare, Proc = 3 } };
		int rare = 0;
		// 5000 draws with a fixed seed should give about 4000 rare results, and the range allows
		// 150 either way.
		for (int i = 0; i < 5000; i++)
			if (BoxTrophy.DropLoot(loot).Type == CoreType.Rare) rare++;
		// Rolls 0..4: the heavier core takes 0..3, four in five.
		Assert.InRange(rare, 3850, 4150);
		Assert.Null(BoxTrophy.DropLoot(new CoreLoot[0]));
	}
}
