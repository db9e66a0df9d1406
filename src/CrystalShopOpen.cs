/// <summary>
/// Where the shop window was opened from.
/// </summary>
public enum CrystalShopOpen
{
    Direct,         // кнопка в главном меню
    Boost,          // не хватило монет на буст перед полётом
    BoxShop,        // не хватило кристаллов на сундук
    CoinsShop,      // не хватило кристаллов на обмен на монеты
    FinalEnergyLow  // не хватило энергии на повтор уровня
}
