/*
 * Context whose UIType path opens the character shop view.
 */
using UnityEngine;
using ZendaRa;

public class ShopViewContext : BaseContext
{
    public ShopViewContext() : base(new UIType("View/HomeScene/ShopView"))
    {
    }
}
