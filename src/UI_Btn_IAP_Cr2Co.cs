/*
 * Trades crystals for coins using the entry picked by Idx from SKConst.k2m_list. OnEnable fills
 * the labels from that entry. A click is turned away when the crystal balance is short: it flashes
 * red and then opens the crystal shop. Otherwise it takes the shared UI_Wnd_IAP.Animating lock,
 * plays the coin effect and counts both balances on MainGUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UI_Btn_IAP_Cr2Co : MonoBehaviour
{
    public int Idx;         //Порядковый номер набора элементов
    public Text Value, Price, Comment, NoADS; //Кол-во получаемых валют, стоимость, примечания
    public GameObject FxPrefab;                //Префаб анимации
    public int FxCount, FxTime;                //Количество выбрасываемых монет/кристалов, время анимаци
    public RectTransform FxEndPoint;          //Точка вылета монет/кристалов

    K2MObj iap;         //Набор обмена кристалов на монеты
    Button btn;         //кнопка

    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(Buy);
    }

    public void OnDisable()
    {
        // Clears the shared lock when the window closes; a running trade still ends on MainGUI.
        UI_Wnd_IAP.Animating = false;
    }

    public void OnEnable()
    {
        if (SKConst.k2m_list != null && SKConst.k2m_list.Count > Idx)
        {
            iap = SKConst.k2m_list[Idx];
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                // In the editor the entry is overwritten by index: Idx 0 gives 1000 coins for 10
                // crystals, and Idx 2 gives 3000 for 30.
                iap.coins = 1000 + 1000 * Idx;
                iap.crystals = 10 + 10 * Idx;
            }
            Value.text = iap.coins.ToString();
            Price.text = iap.crystals.ToString();
            Comment.text = string.Empty;
            NoADS.text = string.Empty;
        }

    }

    public void Buy()     //Вызывающий ф-ю Buy
    {
        if (UI_Wnd_IAP.Animating)
        {
            return;
        }
        // The price is checked against the current balance, so a balance exactly equal to the
        // price is enough.
        if (iap.crystals > GameEnvironment.Crystals)
        {
            UI_Pnl_Top.CrystalRedShow();
            StartCoroutine(RedPush());
            return;
        }
        UI_Wnd_IAP.Animating = true;
        Fx();
        // The count runs on MainGUI, so it goes on after this button is disabled; OnDisable only
        // releases the lock.
        MainGUI.Instance.StartCoroutine(ChangeRes(iap.coins, iap.crystals));
    }

    //красный пуш
    IEnumerator RedPush()
    {
        UI_Wnd_IAP.Instance.RedPush(transform);
        float t = 0;
        // Waits one second of unscaled time, even if the time scale is zero, so the red push shows
        // before the shop opens.
        while (t < 1)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        UI_Wnd_IAP.Instance.OpenCrystalShop(CrystalShopOpen.CoinsShop);
    }

    //Обмен и проигрывание анимации
    IEnumerator ChangeRes(int CoinsVal, int CrystalsVal)
    {
        float t = 0;
        int co = GameEnvironment.Coins;
        int cr = GameEnvironment.Crystals;
        // Each frame sets both balances to the lerp between start and end. Lerp clamps its
        // fraction at 1, so the last frame lands on the exact totals, e.g. 500 coins plus 1000
        // over FxTime 2 reads 1000 at t=1 and 1500 at the end.
        while (t < FxTime)
        {
            t += Time.unscaledDeltaTime;
            GameEnvironment.Coins = (int)Mathf.Lerp(co, co + CoinsVal, t / FxTime);
            GameEnvironment.Crystals = (int)Mathf.Lerp(cr, cr - CrystalsVal, t / FxTime);
            MainGUI.Instance.UpdateData();
            yield return null;
        }
        GameEnvironment.Save();
    }

    //Проигрывание эффектов
    void Fx()
    {
        GameObject newOb = GameEnvironment.Instantiate_IAP_FX(FxPrefab, transform);
        UIRespawn UIresp = newOb.GetComponent<UIRespawn>();
        UIresp.RespTime = FxTime;
        UIresp.Count = FxCount;
        UIresp.EndPoint = FxEndPoint;
        UIresp.DeleteAfterEnd = true;
    }
} 
