// The main-menu scene as the engine would load it: the store's manager, the "Menu/MainGUI" prefab and its shop window,
// and on a first launch the story.
using UnityEngine;
using UnityEngine.UI;

public static class MainMenu
{
	public static GameObject Open()
	{
		Application.LoadLevel("MainMenu");
		Object.Instantiate(Resources.Load("IAP/IapManager"));
		var menu = (GameObject)Object.Instantiate(Resources.Load("Menu/MainGUI"));
		// The scene holds the shop window (inactive) under the menu.
		var shop = (GameObject)Object.Instantiate(Resources.Load("IAP/Shop"));
		shop.transform.SetParent(menu.transform, false);
		menu.GetComponent<MainGUI>().IAP_Shop = shop.GetComponent<UI_Wnd_IAP>();
		Engine.Step();
		// The scene has loaded: a first launch opens with the story.
		if (GameEnvironment.isFirstStart)
			Object.Instantiate(Resources.Load("MainMenuWindows/Story Line"));
		return menu;
	}

	public static string Show()
	{
		var gui = MainGUI.Instance;
		return string.Format("Coins {0}\nCrystals {1}\nEnergy {2}\nRank {3}\nShip {4} ({5})",
			gui.Coins_UI[0].text, gui.Crystal_UI[0].text,
			UI_Energy.Instance.Value.text, gui.Rank_UI.Rank.text,
			GameEnvironment.CurrentShip.name, gui.ShipPic.sprite ? gui.ShipPic.sprite.name : "");
	}
}
