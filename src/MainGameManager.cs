using UnityEngine;
using ZendaRa;

/// <summary>
/// Start of the MainGame scene: opens the home screen, as FightSceneManager.Start does for its
/// own scene.
/// </summary>
public class MainGameManager : MonoBehaviour
{
    void Start()
    {
        UIManager.Instance.Init();
        ContextManager.Instance.Push(new HomeSceneContext());
    }
}
