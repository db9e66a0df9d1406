using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sold-out mark of a shop offer for a hangar ship: once the player owns the ship (status other
/// than Buy) the mark shows and the offer's button stops working.
/// </summary>
public class IapSoldOut : MonoBehaviour
{
    public int Ship = 2;            //Номер корабля в ангаре (0..2)
    public GameObject SoldOut;      //Надпись "продано"
    public Button Btn;              //Кнопка покупки

    void Start()
    {
        Init();
    }

    public void Init()
    {
        bool sold = GameEnvironment.HShipStatus != null && GameEnvironment.HShipStatus[Ship] != HangarShipStatus.Buy;
        if (SoldOut)
        {
            SoldOut.SetActive(sold);
        }
        if (Btn)
        {
            Btn.interactable = !sold;
        }
    }
}
