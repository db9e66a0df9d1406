using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Stores;

/// <summary>
/// Buys one real-money pack through IapManager, waits for its result, then plays the reward effect
/// and counts the coin display up to the new balance.
/// </summary>
public class UI_Btn_IAP_Buy : MonoBehaviour
{
    public int Idx;
    public string ID;
    public Text Value;         //Сколько юзер должен получить монет/кристалов
    public Text Price;         //Цена покупки

    public Text Comment;       //В некоторых случаях приобретая какой-то набор
    public Text NoADS;         //Юзер получает комментарий и инфу с чем он его получил

    public GameObject FxPrefab;//Префаб анимации получения
    public int FxCount;        //Сколько монет/кристалов появляется
    public int FxTime;         // Время анимации
    public RectTransform FxEndPoint; //Точка куда двигется анимация
    public GameObject PushPrefab; //префаб ожидания ответа от сервера после покупки

    Button btn; //Кнопка "Купить"
    bool TryBuy, BuySuccess; //Попытка покупки и её удачность
    IAPObj iap;
    GameObject Push;
	
	void  Start ()
	{
        btn = GetComponent<Button>();
        btn.onClick.AddListener(Buy);
	}

    public void OnEnable()
    {
        // The slot only fills when the shop list has an entry at Idx; otherwise the button keeps
        // its inspector values.
        if (UI_Wnd_IAP.Instance && UI_Wnd_IAP.IAPList != null && UI_Wnd_IAP.IAPList.Count > Idx)
        {
            iap = UI_Wnd_IAP.IAPList[Idx];
            // In the Windows editor a missing store entry falls back to IapManager's own list, so
            // the window can be tested without a store.
            if (Application.platform == RuntimePlatform.WindowsEditor && iap == null)
            {
                iap = IapManager.Instance.IapList[Idx];
            }
            ID = iap.Id;
            if (Value)
            {
                Value.text = iap.Count.ToString();
            }
            // A price that starts with a digit is shown as is; otherwise a space is put after the
            // first character, e.g. "$0.99" becomes "$ 0.99".
            if ("0123456789".IndexOf(iap.Iap.localizedPriceString.Substring(0, 1)) >= 0)
            {
                Price.text = iap.Iap.localizedPriceString;
            }
            else
            {
                Price.text = iap.Iap.localizedPriceString.Substring(0, 1) + " " + iap.Iap.localizedPriceString.Substring(1);
            }
            if (Comment)
            {
                Comment.text = string.Empty;
            }
            if (NoADS)
            {
                NoADS.text = "+No ADS";
            }
        }
    }

    public void Buy()   //Вызывающий ф-ю Buy
    {
        // Also refuses while any other purchase is running (IapManager.StartBuy), so only one
        // store request is ever pending from this button.
        if (UI_Wnd_IAP.Animating || !UI_Wnd_IAP.Instance || IapManager.StartBuy)
        {
            return;
        }
        // Started on MainGUI so the wait for the store result keeps running if this button's
        // object is disabled.
        MainGUI.Instance.StartCoroutine(StartBuy());
    }

    IEnumerator StartBuy()
    {
        UI_Wnd_IAP.Animating = true;
        Push = GameEnvironment.Instantiate_IAP_FX(PushPrefab, transform);
        // Balance before the purchase; the credited amount is already in Coins when the result
        // arrives, so ChangeRes lerps from this value up to it.
        int cr = GameEnvironment.Coins;
        // Subscribe before BuyProduct, because the store may report the result before the next
        // frame.
        IapManager.OnPurchase += IAPPurchase;
        TryBuy = true;
        IapManager.BuyProduct(ID);
        while (TryBuy)
        {
            yield return null;
        }
        if (BuySuccess)
        {
            if (Push)
            {
                Destroy(Push);
            }
            BuyFx();
            // The effect clears Animating when it ends; the count runs on MainGUI so that closing
            // the window does not leave the balance half counted.
            MainGUI.Instance.StartCoroutine(ChangeRes(cr));
        }
        else
        {
            if (Push)
            {
                Animator PushAnim = Push.GetComponent<Animator>();
                if (PushAnim)
                {
                    PushAnim.SetBool("show", false);
                }
                float t = 0;
                // Gives the "show" false animation about 0.3 seconds to play before the object is
                // removed.
                while (t < 0.3f)
                {
                    t += Time.unscaledDeltaTime;
                    yield return null;
                }
                Destroy(Push);
            }

            UI_Wnd_IAP.Animating = false;
        }
    }

    IEnumerator ChangeRes(int cr)
    {
        int EndCr = GameEnvironment.Coins;
        float t = 0;
        while (t < FxTime)
        {
            t += Time.unscaledDeltaTime;
            // Overwrites Coins every frame, ending on the value read at the start; a loop that
            // stops at exactly t equal to FxTime with the cast flooring may leave it one short of
            // EndCr.
            GameEnvironment.Coins = (int)Mathf.Lerp(cr, EndCr, t / FxTime);
            MainGUI.Instance.UpdateData();
            yield return null;
        }
    }

    //После окончания обработки покупки прячем push
    void IAPPurchase(bool ok)
    {
        if (!ok)
        {
            UI_Wnd_IAP.Instance.Connected = false;
            // InternetError is set only when the connection check fails, so the window can tell a
            // network error from a refused purchase.
            UI_Wnd_IAP.Instance.InternetError = CheckInternet.getInternetConnect() == false;
        }
        BuySuccess = ok;
        TryBuy = false;
        // Unsubscribes after the first result, so a later purchase does not reach this button.
        IapManager.OnPurchase -= IAPPurchase;
    }

    //Воспроизведение эффектов после получения ответа от сервера
    void BuyFx()
    {
        GameObject newOb = GameEnvironment.Instantiate_IAP_FX(FxPrefab, base.transform);
        if (!newOb)
        {
            return;
        }
        UIRespawn UIresp = newOb.GetComponent<UIRespawn>();
        if (UIresp)
        {
            UIresp.RespTime = FxTime;
            UIresp.Count = FxCount;
            UIresp.EndPoint = FxEndPoint;
            UIresp.DeleteAfterEnd = true;
        }
    }
}
