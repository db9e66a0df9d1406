using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Stores;

/// <summary>
/// The shop window with its coin, crystal and box tabs. MainGUI opens it and sets Instance;
/// Animating is the lock every shop button takes while its purchase or effect runs.
/// </summary>
public class UI_Wnd_IAP : MonoBehaviour
{
    public static UI_Wnd_IAP Instance;
    public static List<IAPObj> IAPList;        // наборы магазина с ценами (заполняет IapManager)
    public static bool Animating = false;

    public GameObject CoinShop;                 // вкладки
    public GameObject CrystalShop;
    public GameObject BoxShop;
    public GameObject[] Tabs;                   // кнопки переключения вкладок
    public GameObject RedPushPrefab;            // префаб "не хватает"
    public float RedPushTime = 1f;
    public Animator Anim;

    public CrystalShopOpen Source;              // откуда открыт магазин
    public bool Connected = true;               // магазин ответил
    public bool InternetError;                  // нет интернета
    public bool IsShow;

    public event Action OnClose;

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void OpenCoinShop(CrystalShopOpen source)
    {
        Show(source);
        ShowTab(CoinShop);
    }

    public void OpenCrystalShop(CrystalShopOpen source)
    {
        Show(source);
        ShowTab(CrystalShop);
    }

    public void OpenBoxShop()
    {
        Show(CrystalShopOpen.Direct);
        ShowTab(BoxShop);
    }

    // Кнопки вкладок
    public void CoinTab()
    {
        ShowTab(CoinShop);
    }

    public void CrystalTab()
    {
        ShowTab(CrystalShop);
    }

    public void BoxTab()
    {
        ShowTab(BoxShop);
    }

    void Show(CrystalShopOpen source)
    {
        Source = source;
        IsShow = true;
        gameObject.SetActive(true);
        // A store that has not answered yet is asked again each time the window opens.
        Connected = IapManager.Instance && IapManager.Instance.Initialized;
        if (IapManager.Instance && !Connected)
        {
            IapManager.Instance.InitializePurchasing();
            Connected = IapManager.Instance.Initialized;
        }
        InternetError = CheckInternet.getInternetConnect() == false;
        if (Anim)
        {
            Anim.SetBool("show", true);
        }
    }

    void ShowTab(GameObject tab)
    {
        if (CoinShop)
        {
            CoinShop.SetActive(tab == CoinShop);
        }
        if (CrystalShop)
        {
            CrystalShop.SetActive(tab == CrystalShop);
        }
        if (BoxShop)
        {
            BoxShop.SetActive(tab == BoxShop);
        }
    }

    // Прячет кнопки вкладок, пока идёт видео
    public void SetActiveTabs(bool active)
    {
        if (Tabs == null)
        {
            return;
        }
        foreach (GameObject go in Tabs)
        {
            if (go)
            {
                go.SetActive(active);
            }
        }
    }

    /// <summary>
    /// The "not enough" push over the given button; it hides after RedPushTime real seconds.
    /// </summary>
    public void RedPush(Transform tr)
    {
        if (MainGUI.Instance && MainGUI.Instance.ErrorSound)
        {
            MainGUI.Instance.ErrorSound.Play();
        }
        GameObject push = GameEnvironment.Instantiate_IAP_FX(RedPushPrefab, tr);
        if (push)
        {
            StartCoroutine(HidePush(push));
        }
    }

    IEnumerator HidePush(GameObject push)
    {
        float t = 0;
        while (t < RedPushTime)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        if (push)
        {
            Animator anim = push.GetComponent<Animator>();
            if (anim)
            {
                anim.SetBool("show", false);
            }
        }
        t = 0;
        while (t < 0.3f)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        if (push)
        {
            Destroy(push);
        }
    }

    public void Close()
    {
        if (MainGUI.Instance && MainGUI.Instance.CloseWinSound)
        {
            MainGUI.Instance.CloseWinSound.Play();
        }
        IsShow = false;
        gameObject.SetActive(false);
        if (OnClose != null)
        {
            OnClose();
        }
    }
}
