/*
 * One purchasable item: a game-side id, a store key, and a price and price text that the store
 * fills in later.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ZendaRa
{
    [Serializable]
    public class IapProduct
    {
        public string id;
        public string iapKey;

        [HideInInspector]
        public float price;
        [HideInInspector]
        public string priceTag = "?";
    }
}
