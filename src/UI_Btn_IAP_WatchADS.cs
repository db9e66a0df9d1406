/*
 * Grants coins or crystals, chosen by the Coins flag, for watching one video ad. OnEnable reads
 * the next reward and, if a wait remains, a countdown from AdsTimeLine. A click runs StartBuy on
 * MainGUI, which hides the scene and banner, subscribes IAPPurchase, shows the ad and waits for
 * the result. IAPPurchase unsubscribes and passes the result to CloseVideo, which restores the
 * scene and either plays the reward or releases the shared UI_Wnd_IAP.Animating lock; both paths
 * then refresh through OnEnable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_Btn_IAP_WatchADS : MonoBehaviour
{
    public Text Value;                         //Сколько юзер должен получить монет/кристалов
    public bool Coins;
    public GameObject FxPrefab;                //Префаб анимации получения
    public int FxCount;                        //Сколько монет/кристалов появляется
    public int FxTime;                         // Время анимации
    public RectTransform FxEndPoint;           //Точка куда двигется анимация
    public GameObject PushPrefab;              //префаб ожидания ответа от сервера после покупки
    public GameObject TimerPrefab;
    public GameObject LoadScr;                    //Префаб окна вместо экрана во время показа видео

    Button btn;             //Кнопка "Купить"
    bool TryBuy, BuySuccess;//Попытка покупки и её удачность
    int Nom;                //Текущий активный набор элементов
    UI_Timer ActivTimer;    //Текущий таймер
    int iapCoins;           //Число получаемых монет за просмотр одного ролика
    Camera[] CamList;
    /// <summary>
    /// Reward copied when a view starts, so if iapCoins is refreshed during the ad, the amount paid
    /// does not change.
    /// </summary>
    int BuyCount;
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(Buy);
    }

    /// <summary>
    /// Drops the ad handler so a button that is no longer active does not get a result.
    /// </summary>
    public void OnDisable()
    {
        AdsTimeLine.OnAdsShow -= IAPPurchase;
    }

    public void OnEnable()
    {
        if (UI_Wnd_IAP.Instance)
        {
            int t = AdsTimeLine.NextShowTime();
            // A wait of zero or less leaves the timer as it is; a positive wait creates or
            // restarts it.
            if (t > 0)
            {
                SetupTimer(t);
            }
            iapCoins = AdsTimeLine.NextShowCoins();
            Value.text = iapCoins.ToString();
        }
    }

    void SetupTimer(int t)
    {
        // The timer object is made only once and then reused, so later calls just restart its
        // countdown; clicking it shows the red push instead of starting an ad.
        if (!ActivTimer)
        {
            GameObject newTimer = GameEnvironment.Instantiate_IAP_FX(TimerPrefab, transform);
            newTimer.transform.SetParent(transform);
            Button btTimer = newTimer.GetComponent<Button>();
            btTimer.onClick.AddListener(() => { UI_Wnd_IAP.Instance.RedPush(transform); });
            ActivTimer = newTimer.GetComponent<UI_Timer>();
        }
        ActivTimer.ReStart(0, 0, t);
    }

    public void Buy()       //Вызывающий ф-ю Buy
    {
        if (UI_Wnd_IAP.Animating)
        {
            return;
        }
        MainGUI.Instance.StartCoroutine(StartBuy());
    }

    IEnumerator StartBuy()
    {
        BuyCount = iapCoins;
        UI_Wnd_IAP.Animating = true;
        GameEnvironment.Music.VolumeChange(0);
        GameObject Scr = Instantiate(LoadScr);
        UI_Pnl_Info pn = Scr.GetComponent<UI_Pnl_Info>();
        pn.enabled = false;
        TryBuy = true;
        // Every camera found is switched off during the ad, and the same array switches them back
        // on in CloseVideo, so cameras created in between are left alone.
        CamList = FindObjectsOfType<Camera>();
        if (CamList != null && CamList.Length > 0)
        {
            foreach (var cam in CamList)
            {
                cam.enabled = false;
            }
        }

        if (AdsBanner.Instance)
        {
            Heyzap.HZBannerAd.Hide();
        }

        UI_Wnd_IAP.Instance.SetActiveTabs(false);
        // Subscribed per view and removed again when the view's result arrives.
        AdsTimeLine.OnAdsShow += IAPPurchase;
        AdsTimeLine.ShowAds();
        // CloseVideo clears TryBuy; until then this coroutine keeps the loading screen up and the
        // banner hidden.
        while (TryBuy)
        {
            yield return null;
        }
        Destroy(Scr);

        if (AdsBanner.Instance)
        {
            Heyzap.HZBannerAd.ShowWithOptions(new Heyzap.HZBannerShowOptions { Position = "bottom" });
        }

    }

    void CloseVideo(bool ok)
    {
        Debug.Log("+++++++ Close video ++++++++");
        BuySuccess = ok;
        TryBuy = false;
        if (CamList != null && CamList.Length > 0)
        {
            foreach (var cam in CamList)
            {
                cam.enabled = true;
            }
        }

        UI_Wnd_IAP.Instance.SetActiveTabs(true);
 
        // On failure the lock is released here and the labels are reloaded; on success ShowBuyAnim
        // reloads them once the lock clears.
        if (BuySuccess)
        {
            StartCoroutine(ShowBuyAnim());
        }
        else
        {
            UI_Wnd_IAP.Animating = false;
            OnEnable();
        }
        GameEnvironment.Music.VolumeChange(GameEnvironment.MusicVolume);
    }

    IEnumerator ShowBuyAnim()
    {
        Fx();
        MainGUI.Instance.StartCoroutine(ChangeRes(BuyCount));
        // Waits for the shared lock to clear, then reloads the next reward and timer through
        // OnEnable.
        while (UI_Wnd_IAP.Animating)
        {
            yield return null;
        }
        OnEnable();
    }

    //Обмен и проигрывание анимации
    IEnumerator ChangeRes(int Val)
    {
        float t = 0;
        int cr = Coins ? GameEnvironment.Coins : GameEnvironment.Crystals;
        // The balance is raised and saved at once, so the reward is stored even if the count stops
        // early. The loop then only animates up from the old value, e.g. 200 plus 50 over FxTime 2
        // shows 225 at t=1.
        if (Coins)
        {
            GameEnvironment.Coins += Val;
        }
        else
        {
            GameEnvironment.Crystals += Val;
        }
        GameEnvironment.Save();
        while (t < FxTime)
        {
            t += Time.unscaledDeltaTime;
            if (Coins)
            {
                GameEnvironment.Coins = (int)Mathf.Lerp(cr, cr + Val, t / FxTime);
            }
            else
            {
                GameEnvironment.Crystals = (int)Mathf.Lerp(cr, cr + Val, t / FxTime);
            }
            MainGUI.Instance.UpdateData();
            yield return null;
        }
    }

    //По окончании просмотра видео
    void IAPPurchase(bool Succsses)
    {
        Debug.Log("+++++++ Buy ++++++++");
        AdsTimeLine.OnAdsShow -= IAPPurchase;

        // A failed view marks the window as disconnected and sets InternetError when no connection
        // is found.
        if (!Succsses)
        {
            UI_Wnd_IAP.Instance.Connected = false;
            UI_Wnd_IAP.Instance.InternetError = CheckInternet.getInternetConnect() == false;
        }
        CloseVideo(Succsses);
    }

    //Воспроизведение эффектов после получения ответа от сервера
    void Fx()
    {
        GameObject newOb = GameEnvironment.Instantiate_IAP_FX(FxPrefab, base.transform);
        UIRespawn UIresp = newOb.GetComponent<UIRespawn>();
        UIresp.RespTime = FxTime;
        UIresp.Count = FxCount;
        UIresp.EndPoint = FxEndPoint;
        UIresp.DeleteAfterEnd = true;
    }
}
