/*
 * Context that names the fight scene view by the path given to UIType.
 */
using ZendaRa;
using UnityEngine;

public class FightSceneViewContext:BaseContext
{
    public FightSceneViewContext():base(new UIType("View/FightScene/FightSceneView"))
    {
    }

}
