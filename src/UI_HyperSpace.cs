/*
 * Runs the pre-launch hyperspace screen. Start pauses the game with timeScale 0, fills in the
 * stage's boost prices, spawns the ship model and shows the next tutorial. Because the game is
 * paused, every wait here uses unscaled time. The Buy methods spend coins to set bonus flags in
 * GameEnvironment, or open the crystal shop when coins run short. Play runs LoadLevel, which plays
 * the launch animation, unpauses the game and destroys the screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_HyperSpace : MonoBehaviour
{
	/// <summary>
	/// When true, Start destroys this screen at once and skips the pause and all setup.
	/// </summary>
	internal static bool NoNeed = false;

	public Button GoButton;
	public PlaySound SoundOnGoButton;
	public Animator Anim;
	public float AnimTime;
	public float AnimBoostShopTime = 2;
	/// <summary>
	/// Stage id from StageEnviroment.Current, used as the prefix of each price key; an id of S1
	/// gives the key "S1 GreenBonus".
	/// </summary>
	private string StageName = string.Empty;

	public Text GreenPrice;
	public Text YellowPrice;
	public Text RedPrice;
	public Text MagnetPrice;
	public Text DistBoostPrice;
	
	public Animator AnimBoostShop;
	
	//FX
	public GameObject BuyGreenPref;
	public GameObject BuyYelowPref;
	public GameObject BuyRedPref;
	public GameObject BuyOtherPref;

	public Toggle RecOn;

	public GameObject ShipPivot;

	public UITopSplash Splash;
	public float TimeBeforLoadingScreen;
	public GameObject LoadingPref;

	public GameObject[] Tutors;

	public GameObject Fade;

	// Use this for initialization
	public void Start()
	{
		if (NoNeed)
		{
			Destroy(gameObject);
			return;
		}

		transform.position = Vector3.one * 999;

		// Pausing here is why every wait in this class is unscaled; a scaled wait would never
		// finish while timeScale is 0.
		Time.timeScale = 0f;
		GameGUI.isPaused = true;
		if (MainGUI.Instance)
			MainGUI.Instance.SetActivMainMenu(false);

		StageName = StageEnviroment.Current.Id;
		// Each price slot is optional, and a price of 0 hides the slot's parent object, so that
		// bonus is not offered on this stage.
		if (GreenPrice)
		{
			GreenPrice.text = GameEnvironment.GetPrice(StageName + " GreenBonus").ToString();
			if (GreenPrice.text == "0")
				GreenPrice.transform.parent.gameObject.SetActive(false);
		}
		if (YellowPrice)
		{
			YellowPrice.text = GameEnvironment.GetPrice(StageName + " YellowBonus").ToString();
			if (YellowPrice.text == "0")
				YellowPrice.transform.parent.gameObject.SetActive(false);
		}
		if (RedPrice)
		{
			RedPrice.text = GameEnvironment.GetPrice(StageName + " RedBonus").ToString();
			if (RedPrice.text == "0")
				RedPrice.transform.parent.gameObject.SetActive(false);
		}
		if (MagnetPrice)
		{
			MagnetPrice.text = GameEnvironment.GetPrice(StageName + " CoinsMagnet").ToString();
			if (MagnetPrice.text == "0")
				MagnetPrice.transform.parent.gameObject.SetActive(false);
		}
		if (DistBoostPrice)
		{
			DistBoostPrice.text = GameEnvironment.GetPrice(StageName + " DistanceBoost").ToString();
			if (DistBoostPrice.text == "0")
				DistBoostPrice.transform.parent.gameObject.SetActive(false);
		}
		// Disables the boost shop animator after AnimBoostShopTime unscaled seconds (2 by
		// default), which leaves it as it stands.
		StartCoroutine(AnimOff(AnimBoostShop, AnimBoostShopTime));

		RecOn.isOn = GameEnvironment.StartRec;
		//Ship
		if (!GameEnvironment.CurrentShip)
			for (int i = 0; i < 3; i++)
				if (GameEnvironment.HShipStatus[i] == HangarShipStatus.Equiped)
				{
					GameEnvironment.CurrentShip = (GameObject)Resources.Load(GameEnvironment.DataBase.StartShip[i]);
					GameEnvironment.AddModsForShip(GameEnvironment.CurrentShip, i);
				}

		GameObject ship = Instantiate(GameEnvironment.CurrentShip.GetComponent<ShipContol>().PrefabForHyper);
		ship.transform.SetParent(ShipPivot.transform, true);
		ship.transform.localPosition = Vector3.zero;

		StartCoroutine(StartES());

		// HyperCount picks the tutorial: the first visit shows Tutors[0] and the next shows
		// Tutors[1]. A null entry shows nothing but still advances the count, and past the end of
		// the array nothing is shown.
		if (GameEnvironment.HyperCount < Tutors.Length)
		{
			if (Tutors[GameEnvironment.HyperCount])
				Instantiate(Tutors[GameEnvironment.HyperCount]);
			GameEnvironment.HyperCount++;
		}
	}

	/// <summary>
	/// Turns off the current EventSystem for 2 unscaled seconds, so UI input is ignored while the
	/// screen opens.
	/// </summary>
	IEnumerator StartES()
	{
		EventSystem es = EventSystem.current;
		es.enabled = false;
		yield return new WaitForUnscaledSeconds(2f);
		es.enabled = true;
	}

	IEnumerator AnimOff(Animator anim, float time)
	{
		yield return new WaitForUnscaledSeconds(time);
		anim.enabled = false;
	}

	/// <summary>
	/// Spawns the purchase effect as a sibling of the price slot (the Text's parent) with the
	/// slot's local position, rotation and scale, then removes the slot after about 0.3 s.
	/// </summary>
	void BuyFX(Text price, GameObject pref)
	{
		GameObject go = Instantiate(pref);

		go.transform.SetParent(price.transform.parent.parent);
		go.transform.localPosition = price.transform.parent.localPosition;
		go.transform.localRotation = price.transform.parent.localRotation;
		go.transform.localScale = price.transform.parent.localScale;
		StartCoroutine(Hide(price.transform.parent.gameObject));
	}

	/// <summary>
	/// Counts unscaled time because the game is paused; the loop ends once t passes 0.3.
	/// </summary>
	IEnumerator Hide(GameObject go)
	{
		float t = 0;
		while (t <= .3f)
		{
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		Destroy(go);
	}

	/// <summary>
	/// Every Buy method follows the same rule. It does nothing if the flag is already set. If the
	/// price is at most Coins, it sets the flag and deducts the price, so a price of 50 with 50
	/// coins leaves 0. Otherwise it opens the crystal shop.
	/// </summary>
	public void BuyDistanceBoost()
	{
		if (GameEnvironment.DistanceBoost)
			return;
		int bonus = GameEnvironment.GetPrice(StageName + " DistanceBoost");
		if (bonus <= GameEnvironment.Coins)
		{
			GameEnvironment.DistanceBoost = true;
			GameEnvironment.Coins -= bonus;
			BuyFX(DistBoostPrice, BuyOtherPref);
			// The distance boost also starts at once through DistanceBoost.Instance when an
			// instance exists.
			if (DistanceBoost.Instance)
			{
				DistanceBoost.Instance.GoDistance();
			}
		}
		else // покупка кристалов
		{
			OpenIAPShop();
		}
	}

	/// <summary>
	/// Shows the top bar and the crystal shop, and subscribes IAP_close so the bar hides again when
	/// the shop window closes.
	/// </summary>
	void OpenIAPShop()
	{
		if (MainGUI.Instance)
		{
			MainGUI.Instance.Top.gameObject.SetActive(true);
			UI_Pnl_Top.CoinsRedShow();

			MainGUI.Instance.ShowIAP_Coins(CrystalShopOpen.Boost);
			UI_Wnd_IAP.Instance.OnClose += IAP_close;
		}
	}

	public void IAP_close()
	{
		MainGUI.Instance.Top.gameObject.SetActive(false);

		// Unsubscribing keeps handlers from piling up when the shop is opened again and again.
		UI_Wnd_IAP.Instance.OnClose -= IAP_close;
	}

	public void BuyGreen()
	{
		if (GameEnvironment.GreenBonus)
			return;
		int bonus = GameEnvironment.GetPrice(StageName + " GreenBonus");
		if (bonus <= GameEnvironment.Coins)
		{
			GameEnvironment.GreenBonus = true;
			GameEnvironment.Coins -= bonus;
			BuyFX(GreenPrice, BuyGreenPref);
		}
		else // покупка кристалов
		{
			OpenIAPShop();
		}
	}

	public void BuyYellow()
	{
		if (GameEnvironment.YellowBonus)
			return;
		int bonus = GameEnvironment.GetPrice(StageName + " YellowBonus");
		if (bonus <= GameEnvironment.Coins)
		{
			GameEnvironment.YellowBonus = true;
			GameEnvironment.Coins -= bonus;
			BuyFX(YellowPrice, BuyYelowPref);
		}
		else // покупка кристалов
		{
			OpenIAPShop();
		}
	}

	public void BuyRed()
	{
		if (GameEnvironment.RedBonus)
			return;
		int bonus = GameEnvironment.GetPrice(StageName + " RedBonus");
		if (bonus <= GameEnvironment.Coins)
		{
			GameEnvironment.RedBonus = true;
			GameEnvironment.Coins -= bonus;
			BuyFX(RedPrice, BuyRedPref);
		}
		else // покупка кристалов
		{
			OpenIAPShop();
		}
	}

	public void BuyMagnet()
	{
		if (GameEnvironment.Magnet)
			return;
		int bonus = GameEnvironment.GetPrice(StageName + " CoinsMagnet");
		if (bonus <= GameEnvironment.Coins)
		{
			GameEnvironment.Magnet = true;
			GameEnvironment.Coins -= bonus;
			BuyFX(MagnetPrice, BuyOtherPref);
		}
		else // покупка кристалов
		{
			OpenIAPShop();
		}
	}

	public void Play()
	{
		GameEnvironment.MatchCount++;
		StartCoroutine(LoadLevel());
	}

	/// <summary>
	/// The launch sequence runs in order: sound and splash, a 0.1 s pause, the StartGame animation
	/// and optional fade, an optional TimeBeforLoadingScreen wait, then unpause and destroy.
	/// </summary>
	IEnumerator LoadLevel()
	{
		SoundOnGoButton.Play();
		Splash.GreenShow(true);
		yield return new WaitForUnscaledSeconds(.1f);

		Anim.SetBool("StartGame", true);
		if (Fade)
		{
			Fade.SetActive(true);
		}

		if (TimeBeforLoadingScreen > 0)
			yield return new WaitForUnscaledSeconds(TimeBeforLoadingScreen);

		if (MainGUI.Instance)
		{
			MainGUI.Instance.Top.gameObject.SetActive(false);
		}
		// isPaused must be cleared together with the time scale, because Update forces timeScale
		// back to 0 while it is set.
		Time.timeScale = 1;
		GameGUI.isPaused = false;
		// Destroy takes effect at the end of the frame, so the fade's show flag below is still
		// cleared.
		Destroy(gameObject);
		if(Fade)
		{
			Animator anim = Fade.GetComponent<Animator>();
			anim.SetBool("show", false);
		}
	}

	/// <summary>
	/// Copies the toggle into GameEnvironment.StartRec, writing only when the two differ.
	/// </summary>
	public void ReplayRecOn()
	{
		if (RecOn.isOn != GameEnvironment.StartRec)
			GameEnvironment.StartRec = RecOn.isOn;
	}

	public void Update()
	{
		if (GameGUI.isPaused)
			Time.timeScale = 0;// Для затухания и высвечивания
	}
}
