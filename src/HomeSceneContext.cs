/*
 * Context whose UIType path opens the home scene view on the context stack.
 */
using UnityEngine;
using ZendaRa;

public class HomeSceneContext : BaseContext
{
    public HomeSceneContext() : base(new UIType("View/HomeScene/HomeSceneView"))
    {
    }
}
