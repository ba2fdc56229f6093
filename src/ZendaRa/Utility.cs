/*
 * Static helpers for a Unity game: greying out UI, opening store, mail and share targets,
 * searching the hierarchy, measuring camera bounds and a few small conversions. The FindChild
 * overloads and FindOrAddComp all go through FindChildByName's recursive search and differ in what
 * they return, log or add. GetScreenWidthLimit builds on GetScreenWidthInWorld, and both read
 * Camera.main. Apart from the static DarkColor and DeviceAspect fields, nothing is shared, so the
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ZendaRa
{
    public class Utility
    {

        public static float DeviceAspect;
        /// <summary>
        /// SetUIEnable multiplies this into colours channel by channel; the alpha of 1 leaves
        /// transparency unchanged.
        /// </summary>
        public static Color DarkColor = new Color(0.4f, 0.4f, 0.4f, 1);

        public Utility()
        {
           

        }

        /// <summary>
        /// Enabling sets every colour to white rather than restoring the earlier colours. Disabling
        /// multiplies the current colour, so two disabling calls on white give 0.4 and then 0.16
        /// per channel.
        /// </summary>
        public static void SetUIEnable(Transform button, bool enable)
        {
            // GetComponentsInChildren includes this object itself and skips inactive children.
            SpriteRenderer[] _Sprites = button.GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0, length = _Sprites.Length; j < length; j++)
            {
                _Sprites[j].color = enable ? Color.white : _Sprites[j].color * DarkColor;
            }

            Image[] _Images = button.GetComponentsInChildren<Image>();
            for (int j = 0, length = _Images.Length; j < length; j++)
            {
                _Images[j].color = enable ? Color.white : _Images[j].color * DarkColor;
            }

            Text[] _Texts = button.GetComponentsInChildren<Text>();

            for (int k = 0, length = _Texts.Length; k < length; k++)
            {
                _Texts[k].color = enable ? Color.white : _Texts[k].color * DarkColor;
            }

            Button btn = button.GetComponent<Button>();
            if (btn != null)
                btn.enabled = enable;

            // GetComponentInChildren checks this object first, so when it has a Button this is the
            // same one; otherwise only the first child Button found is toggled.
            Button childButton = button.GetComponentInChildren<Button>();
            if (childButton != null)
                childButton.enabled = enable;
        }

        public static void RateUs()
        {
            // Opens the app store page built from this app's identifier.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }

        public static void SendEmail(string emailAddress)
        {
            // Escapes the subject and body so that spaces and reserved characters survive inside
            // the mailto query.
            string subject = MyEscapeURL("To:" + Application.productName);
            string body = MyEscapeURL("To the developer team!");
            Application.OpenURL("mailto:" + emailAddress + "?subject=" + subject + "&body=" + body);
        }

        public static  void Share()
        {
            // Android only: builds an ACTION_SEND intent carrying a plain-text store link and
            // starts it from Unity's current activity, which lets the system pick a target app.
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaClass environmentClass = new AndroidJavaClass("android.os.Environment");

            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject mimeType = new AndroidJavaObject("java.lang.String", "text/plain");

            AndroidJavaObject extraText = new AndroidJavaObject("java.lang.String", "https://play.google.com/store/apps/details?id=" +Application.identifier);

            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<AndroidJavaObject>("ACTION_SEND"));

            // setType and putExtra return the Intent, so the generic Call is used.
            intent.Call<AndroidJavaObject>("setType", mimeType);

            intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_TEXT"), extraText);

            currentActivity.Call("startActivity", intent);
        }
        static string MyEscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }



        /// <summary>
        /// 打乱 List 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void ShuffleList<T>(List<T> list)
        {
            // Fisher–Yates from the end: slot i-1 swaps with a random index in [0, i), since the
            // int overload of Random.Range excludes its max. For three items the last slot draws
            // from 0–2, then the middle from 0–1, then index 0 swaps with itself. An empty list
            // does nothing.
            for (int i = list.Count; i > 0; i--)
            {
                int index = UnityEngine.Random.Range(0,i);

                T temp = list[i-1];
                list[i-1] = list[index];
                list[index] = temp;
            }
        }

        /// <summary>
        /// 计算时间  00:00:00
        /// </summary>
        /// <param name="tTime">秒</param>
        /// <returns></returns>
        public static string GetFormatTime(int tTime)
        {
            string stringHour;
            string stringMinute;
            string stringSecond;

            // Example: 3725 gives hour 1, minute 125/60 = 2 and second 5, so "01:02:05". Hours are
            // not capped: 360000 gives "100:00:00".
            int hour = tTime / 3600;

            if (hour < 10)
            {
                stringHour = "0" + hour;
            }
            else
            {
                stringHour = hour + "";
            }

            int minute = (tTime % 3600) / 60;
  

            if (minute < 10)
            {
                stringMinute = "0" + minute;
            }
            
            else
            {
                stringMinute = minute + "";
            }

            int second = (tTime % 3600) % 60;
      
            if (second < 10)
            {
                stringSecond = "0" + second;
            }
            else
            {
                stringSecond = second + "";
            }
      

            return stringHour + ":" + stringMinute + ":" + stringSecond;
        }

        public static bool IsDestroyed(GameObject gameObject)
        {
            // Unity's == reports a destroyed object as null while the C# reference is still set,
            // so this is true for destroyed objects but not for a plain null.
            return gameObject == null && !ReferenceEquals(gameObject, null);
        } 

        /// <summary>
        /// 设置游戏物体及其子物体的physics 图层
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="layerId"></param>
        public static void SetLayerId(Transform tr,int layerId)
        {
            tr.gameObject.layer = layerId;
            // Enumerating a Transform yields its direct children; the recursion reaches every
            // descendant.
            foreach (Transform child in tr)
            {
                SetLayerId(child, layerId);
            }
        }

        //获取现在世界中摄像机的宽度
        public static float GetScreenWidthInWorld()
        {
            // orthographicSize is half the view height. With size 5 and a 16:9 aspect, the height
            // is 10 and the width about 17.78 world units.
            float heightNow = Camera.main.orthographicSize * 2;
            float widDthNow = heightNow * Camera.main.aspect;

            return widDthNow;
        }



        //得到屏幕 缩放后坐标
        public static Vector2 GetScreenWidthLimit()
        {
            float min_x, max_x;
            float widDthNow = GetScreenWidthInWorld();
            // With the camera at x 0 and that width, x holds about -8.89 and y about 8.89; only
            // horizontal bounds are returned.
            min_x = Camera.main.transform.position.x - widDthNow / 2;
            max_x = Camera.main.transform.position.x + widDthNow / 2;
            return new Vector2(min_x, max_x);
        }

        public static GameObject FindChild(GameObject from, string name)
        {
            // Logs an error and returns null when no match exists.
            GameObject go = FindChildByName(from, name);
            if (go == null)
            {
                Debug.LogError(string.Format("Can not Find GameObject {0} ", name));
            }
            return go;
        }

        public static T FindChild<T>(GameObject from, string name) where T : MonoBehaviour
        {
            // Returns null when the object is missing or lacks T, and logs either case.
            GameObject go = FindChildByName(from, name);

            if (go == null)
            {
                Debug.LogError(string.Format("Can not Find GameObject {0} ", name));
                return null;
            }

            T component = go.GetComponent<T>();
            if (component == null)
            {
                Debug.LogError(string.Format("Can not GetComponent {0} GameObject is {1} ", typeof(T), name));
            }
            return component;
        }


        public static T FindOrAddComp<T>(GameObject from, string name) where T : MonoBehaviour
        {
            // Unlike FindChild<T>, a missing component is added rather than reported; a missing
            // object still logs an error and returns null.
            GameObject go = FindChildByName(from, name);

            if (go == null)
            {
                Debug.LogError(string.Format("Can not Find GameObject {0} ", name));
                return null;
            }

            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }


        /// <summary>
        /// find a desired child GameObject if not found return null
        /// Not Recommend because this function has low performance
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static GameObject FindChildByName(GameObject from, string name)
        {
            // Searches depth-first in pre-order: the start object itself is checked first, then
            // its children in index order, so the first match in that order wins.
            if (from.name == name)
            {
                return from;
            }
            Transform fromTrans = from.transform;
            int length = fromTrans.childCount;
            for (int i = 0; i < length; ++i)
            {
                Transform child = fromTrans.GetChild(i);
                GameObject found = FindChildByName(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }


        /// <summary>
        /// Converts "1.12.2" to android version code 11202
        /// </summary>
        /// <param name="versionName"></param>
        /// <returns></returns>
        public static int VersionNameToVersionCode(string versionName)
        {
            string[] strings = versionName.Split('.');
            // Needs at least three dot-separated integer parts, and parts after the third are
            // ignored. Minor or patch values of 100 or more spill into the next place: 1.0.100 and
            // 1.1.0 both give 10100.
            return int.Parse(strings[0]) * 10000 + int.Parse(strings[1]) * 100 + int.Parse(strings[2]);
        }

        /// <summary>
        /// Maps a side to its unit grid step, with x positive to the right and y positive upward.
        /// Diagonals move on both axes, and an unlisted value gives (0, 0).
        /// </summary>
        public static int2 SideOffset(Side s)
        {
            switch (s)
            {
                case Side.Right:
                    return new int2(1, 0);
                case Side.TopRight:
                    return new int2(1, 1);
                case Side.Top:
                    return new int2(0, 1);
                case Side.TopLeft:
                    return new int2(-1, 1);
                case Side.Left:
                    return new int2(-1, 0);
                case Side.BottomLeft:
                    return new int2(-1, -1);
                case Side.Bottom:
                    return new int2(0, -1);
                case Side.BottomRight:
                    return new int2(1, -1);
                default:
                    return new int2(0, 0);
            }
        }
    }
}
