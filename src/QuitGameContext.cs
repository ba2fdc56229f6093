/*
 * Context whose UIType path opens the quit confirmation dialog.
 */
using UnityEngine;
using ZendaRa;

public class QuitGameContext : BaseContext
{
    public QuitGameContext() : base(new UIType("View/HomeScene/QuitGameView"))
    {
    }
}
