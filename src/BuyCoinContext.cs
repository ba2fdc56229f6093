/*
 * Context that makes the context manager load the BuyCoinView prefab.
 */
using UnityEngine;
using ZendaRa;

public class BuyCoinContext : BaseContext
{
    public BuyCoinContext() : base(new UIType("View/HomeScene/BuyCoinView"))
	{}
}
