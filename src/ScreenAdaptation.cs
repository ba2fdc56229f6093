using UnityEngine;
using UnityEngine.UI;
public class ScreenAdaptation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        float playerHeight = 1370;
        float playerWidth = 768;

        float playerScale = 0;

        //当前设备的高宽
        float deviceWidth = Screen.width;
        float deviceHeight = Screen.height;

        //当前屏幕上宽高比例
        float designAspect = playerWidth / playerHeight;

        float deviceAspect = deviceWidth / deviceHeight;

        
        // e.g. a 1080x2340 screen gives 0.46 < 0.56, taller than the design, so width is matched;
        // a 1536x2048 tablet gives 0.75 and height is matched.
        if (deviceAspect < designAspect)
        {
            playerScale = designAspect / deviceAspect;
        }

        CanvasScaler canvasScaler = transform.GetComponent<CanvasScaler>();
        // Only zero versus nonzero matters here.
        if (playerScale == 0)
        { 
            //高度自适应
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            //宽度自适应
            canvasScaler.matchWidthOrHeight = 0;
        }
    }
}
