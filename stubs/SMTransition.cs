// Stand-in for the Scene Manager transitions (SMTransition, SMPostRenderTransition,
// SMTransitionState): a small working replacement that covers the screen, loads the scene
// `screenId` and uncovers it, driven by the subclass's Prepare and Process.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary> The phase a transition is in: Out covers the old scene, In uncovers the new one. </summary>
public enum SMTransitionState
{
    In,
    Out,
}

/// <summary>
/// A scene transition object. Made from a prefab, it keeps itself across the scene load; once
/// `screenId` is set it runs, one frame at a time in unscaled time:
/// OnExitTRansition(); state = Out; Prepare(); Process(elapsed) each frame until it returns false;
/// SceneManager.LoadScene(screenId); one frame for the load; state = In; Prepare(); Process each
/// frame until false; OnEnterTransition(). The object is left in place: the subclass removes it.
/// </summary>
public class SMTransition : MonoBehaviour
{
    /// <summary> The scene to load; the transition starts once it is set. </summary>
    [HideInInspector]
    public string screenId;

    [HideInInspector]
    public SMTransitionState state;

    /// <summary> The camera that shows the transition; taken from the children when not set. </summary>
    public Camera transitionCamera;

    /// <summary> An object covering the screen during the transition, if the prefab has one. </summary>
    public GameObject mask;

    protected virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (transitionCamera == null)
        {
            transitionCamera = GetComponentInChildren<Camera>(true);
        }
        if (mask != null && mask.transform.parent == null)
        {
            DontDestroyOnLoad(mask);
        }
        StartCoroutine(Run());
    }

    /// <summary> Gets a phase ready; `state` tells which. </summary>
    protected virtual void Prepare()
    {
    }

    /// <summary> One frame of a phase, `elapsed` seconds after it began; false ends the phase. </summary>
    protected virtual bool Process(float elapsed)
    {
        return false;
    }

    /// <summary> Called when the new scene has been uncovered (the end of the In phase). </summary>
    public virtual void OnEnterTransition()
    {
    }

    /// <summary> Called when the old scene starts being covered (the start of the Out phase). </summary>
    public virtual void OnExitTRansition()
    {
    }

    /// <summary> Called after each frame of a phase; a post-render transition draws here. </summary>
    internal virtual void AfterFrame()
    {
    }

    private IEnumerator Run()
    {
        while (string.IsNullOrEmpty(screenId))
        {
            yield return null;
        }

        OnExitTRansition();
        state = SMTransitionState.Out;
        Prepare();
        float elapsed = 0f;
        while (Process(elapsed))
        {
            AfterFrame();
            yield return null;
            elapsed += Time.unscaledDeltaTime;
        }

        SceneManager.LoadScene(screenId);
        yield return null;

        state = SMTransitionState.In;
        Prepare();
        elapsed = 0f;
        while (Process(elapsed))
        {
            AfterFrame();
            yield return null;
            elapsed += Time.unscaledDeltaTime;
        }
        OnEnterTransition();
    }
}

/// <summary> A transition that draws after the camera renders: OnRender is called after each frame of a phase. </summary>
public class SMPostRenderTransition : SMTransition
{
    protected virtual void OnRender()
    {
    }

    internal override void AfterFrame()
    {
        OnRender();
    }
}
