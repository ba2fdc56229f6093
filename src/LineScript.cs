/*
 * Draws a trajectory preview from pos_num copies of linePrefab, created once in Awake under a new
 * "lines" object that is parented to parent and registered in
 * FightSceneManager.instance.otherList. SetPos lays the copies along a projectile arc. Show only
 * arms a timer: Update counts it up and activates every point once delayTime has passed. Hidden
 * cancels the timer and deactivates the points at once.
 */
using UnityEngine;

public class LineScript : MonoBehaviour
{
    /// <summary>
    /// 控制点数组
    /// </summary>
    private Transform[] controlPoints;

    /// <summary>
    /// 控制点数量
    /// </summary>
	public int pos_num = 50;

    /// <summary>
    /// Serves as the starting active state of the spawned points and as the current state that
    /// SetState compares against.
    /// </summary>
    public bool isShow = true;

    /// <summary>
    /// linePrefab是线的预设,未来预览线可以克隆多少个，在这个预设的基础上进行
    /// </summary>
    public GameObject linePrefab;

    private bool isWillShow;

    /// <summary>
    /// delayTime defaults to 0, so without SetLineShowDelay the line appears on the first Update
    /// after Show.
    /// </summary>
    private float delayTimer;

    private float delayTime;

    public Transform parent;

    void Awake()
    {
        controlPoints = new Transform[pos_num];
        GameObject lines = new GameObject();
        lines.name = "lines";
        //初始化
        for (int i = 0; i < pos_num; i++)
        {
            //生成线段
            GameObject point = GameObject.Instantiate(linePrefab);
            point.transform.SetParent(lines.transform, true);
            lines.transform.SetParent(parent, true);
            point.SetActive(isShow);
            //控制点等于生成的线的transform，之后只需要更改线段的位置
            controlPoints[i] = point.transform;
        }
        // Needs FightSceneManager.instance to exist when this Awake runs.
        FightSceneManager.instance.otherList.Add(lines);
    }

    public void SetLineShowDelay(float delayTime)
    {
        this.delayTime = delayTime;
    }

    void Update()
    {
        if (isWillShow)
        {
            // With delayTime 0.5 at 60 frames per second, the points turn on after about 30
            // frames.
            delayTimer += Time.deltaTime;
            if(delayTimer >= delayTime)
            {
                SetState(true);
                isWillShow = false;
                delayTimer = 0;
            }
        }
        DrawCurve();
    }

    void SetState(bool isShow)
    {
        // Skips the SetActive calls when the requested state is already the current one.
        if(this.isShow != isShow)
        {
            for (int i = 0; i < pos_num; i++)
            {
                controlPoints[i].gameObject.SetActive(isShow);
                this.isShow = isShow;
            }
        }
    }

    public void Show()
    {
        isWillShow = true;
    }

    public void Hidden()
    {
        isWillShow = false;
        SetState(false);
        delayTimer = 0;
    }

    /// <summary>
    /// Each point j sits at time step times j, where the step is |v|*interval clamped to
    /// [minInterval, maxInterval]. For v=(3,4) the step is 5*0.05=0.25, clamped to 0.101. With
    /// gravity 9.81, point 10 has t=1.01, x=3.03 and y=4.04-4.905*1.0201≈-0.96 from orgPos.
    /// </summary>
    public void SetPos(Vector3 orgPos, Vector3 v, float interval = 0.05f, bool isUseGravity = true, float minInterval = 0.1f, float maxInterval = 0.101f)
    {
        float gravity_ = isUseGravity ? -Physics2D.gravity.magnitude : 0f;
        for (int j = 0; j < pos_num; j++)
        {
            float time = Mathf.Clamp(v.magnitude * interval, minInterval, maxInterval) * j;
            // The dot products take the y and x parts of v. Any z part is dropped, and every point
            // keeps orgPos's z.
            Vector3 verticalVelocity = Vector3.Dot(v, Vector3.up) * Vector3.up;
            Vector3 horizontalVelocity = Vector3.Dot(v, Vector3.right) * Vector3.right;
            float pos_x_ = horizontalVelocity.x * time;
            float pos_y_ = verticalVelocity.y * time + 0.5f * gravity_ * time * time;
            if (controlPoints != null)
            {
                controlPoints[j].position = orgPos + new Vector3(pos_x_, pos_y_, 0);
            }
        }
    }

    /// <summary>
    /// The index has to lie in 0..pos_num-1. isShow is left unchanged, so SetState still compares
    /// against the last whole-line state.
    /// </summary>
    public void SetPosShow(int index, bool isShow = true)
    {
        controlPoints[index].gameObject.SetActive(isShow);
    }

    private void DrawCurve()
    {

    }
}
