using System;
using UnityEngine.Purchasing;

namespace Stores
{
    /// <summary>
    /// A real-money pack: its store product Id, how many coins (or crystals, when Crystals is set)
    /// it gives, and the store's price data once the store has answered.
    /// </summary>
    [Serializable]
    public class IAPObj
    {
        public string Id;
        public int Count;
        public bool Crystals;
        [NonSerialized]
        public ProductMetadata Iap;
    }
}
