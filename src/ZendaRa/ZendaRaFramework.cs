/*
 * A persistent bootstrap object. Start launches DoInitFramework, which loads each listed data
 * asset in order and calls its Init. It then adds a TimeManager and sets its timestamp from the
 * server or the local clock, adds the other manager components, and reports the outcome through
 * loadEvent. Rate-us and notification flags are restored from PlayerPrefs, defaulting to on.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

namespace ZendaRa
{
    public class ZendaRaFramework : MonoBehaviour
    {
        /// <summary>
        /// Seconds, compared against deltaTime accumulated while the time request is pending.
        /// </summary>
        private const int NETWORK_TIMEOUT = 20;
        public static ZendaRaFramework Instance;
        [HideInInspector]
        public float progress;
        [Tooltip("使用服务器时间，发布的时候选中")]
        public bool useServerTime;

        public static string KEY_ALLOW_RATE_US = "allow_rate_us";

        private WWW wwwTime;
        public string[] gameDataToLoad;
        private bool allowRateusPopup;
        private bool notificationSwitch;

        public Action<LoadEvenetType> loadEvent;

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            Application.targetFrameRate = 45;
        }

        /// <summary>
        /// Returns the existing Instance if there is one. Otherwise it instantiates the prefab,
        /// whose Awake sets Instance.
        /// </summary>
        public static ZendaRaFramework Create(string path)
        {
            if (Instance == null)
            {
                var frameworkPrefab = Resources.Load<GameObject>(path);
                var newObj = Instantiate(frameworkPrefab);
                DontDestroyOnLoad(newObj);
                return newObj.GetComponent<ZendaRaFramework>();
            }
            return Instance;
        }

        public bool AllowRateusPopup
        {
            get { return allowRateusPopup; }
            // Persists the flag as 1 or 0 so InitGlobalValue can restore it next launch.
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 1);
                }
                else
                {
                    PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 0);
                }
                allowRateusPopup = value;
            }
        }

        private void Start()
        {
            StartCoroutine(DoInitFramework());
            // Width over height, so 1080 by 1920 gives 0.5625.
            Utility.DeviceAspect = (float)Screen.width / Screen.height;
            // The coroutine has already run up to its first asset load, so these values are set
            // before any data asset's Init.
            ZendaRaFramework.Instance.InitGlobalValue();
        }

        public void InitGlobalValue()
        {
            // A missing key counts as allowed.
            if (!PlayerPrefs.HasKey(KEY_ALLOW_RATE_US))
            {
                PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 1);
            }
            int rateus = PlayerPrefs.GetInt(KEY_ALLOW_RATE_US);
            if (rateus == 0)
            {
                allowRateusPopup = false;
            }
            else
            {
                allowRateusPopup = true;
            }
            InitNotificationStatus();
        }

        public bool NotificationSwitch
        {
            set
            {
                notificationSwitch = value;
                if (notificationSwitch)
                {
                    PlayerPrefs.SetInt("notification", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("notification", 0);
                }
            }
            get
            {
                return notificationSwitch;
            }
        }

        private void InitNotificationStatus()
        {
            if (!PlayerPrefs.HasKey("notification"))
            {
                PlayerPrefs.SetInt("notification", 1);
                notificationSwitch = true;
            }
            else
            {
                notificationSwitch = PlayerPrefs.GetInt("notification") != 0;
            }
        }

        private IEnumerator GetLoadProgress()
        {
            // Copies the request's progress into progress each frame until the request reports
            // done.
            while (!wwwTime.isDone)
            {
                yield return null;
                progress = wwwTime.progress;
            }
        }

        public bool WWWTimeIsDone()
        {
            if (this.wwwTime != null)
            {
                return wwwTime.isDone;
            }
            return false;
        }

        private IEnumerator DoInitFramework()
        {
            foreach (var path in gameDataToLoad)
            {
                ResourceRequest loadRequest = Resources.LoadAsync(path);
                yield return loadRequest;
                // Each path must load as an XJScriptableObject. Otherwise dataAsset is null, Init
                // throws, and startup ends without sending any loadEvent.
                var dataAsset = loadRequest.asset as XJScriptableObject;
                dataAsset.Init();
            }

            // Data assets stay in use through static references such as ZendaRaData.Instance.
            Resources.UnloadUnusedAssets();

            TimeManager timeManager = this.gameObject.AddComponent<TimeManager>();

            if (useServerTime)
            {

                float networkTimer = 0;
                bool timeOut = false;
                wwwTime = Singleton<WebServerConnecter>.Instance.GetTimeStamp();
                StartCoroutine(GetLoadProgress());
                // Counts frames' deltaTime until the response arrives or more than 20 seconds
                // pass.
                while (!wwwTime.isDone)
                {
                    if (networkTimer > NETWORK_TIMEOUT)
                    {
                        timeOut = true;
                        break;
                    }
                    networkTimer += Time.deltaTime;
                    yield return null;
                }

                if (timeOut)
                {
                    wwwTime.Dispose();
                    // The error paths invoke loadEvent without a null check, so a subscriber must
                    // be set before the request ends.
                    loadEvent(LoadEvenetType.NETWORK_TIMEOUT);
                    yield break;
                }

                // Either a request error or an empty body counts as a server error.
                if (!String.IsNullOrEmpty(wwwTime.error) || String.IsNullOrEmpty(wwwTime.text))
                {
                    wwwTime.Dispose();
                    loadEvent(LoadEvenetType.SERVER_ERROR);
                    yield break;
                }


                var timeModel = JsonUtility.FromJson<WebDataModel.TimestampModel>(wwwTime.text);
                if (timeModel.status)
                {
                    timeManager.TimeStamp = timeModel.time;
                }
                else
                {
                    // Falls back to local seconds since TimeZeroPoint when the server reports a
                    // failed status.
                    timeManager.TimeStamp = Convert.ToInt32((DateTime.Now - TimeManager.TimeZeroPoint).TotalSeconds);
                }
            }
            else
            {
                timeManager.TimeStamp = Convert.ToInt32((DateTime.Now - TimeManager.TimeZeroPoint).TotalSeconds);
            }

            // These components are added only after the timestamp is set. XJIAPManager's Start
            // reads ZendaRaData.Instance from the data loaded above.
            gameObject.AddComponent<AudioManager>();
            gameObject.AddComponent<ClaimTimerHelper>();
            gameObject.AddComponent<PluginManager>();
            gameObject.AddComponent<SMSceneManager>();
            gameObject.AddComponent<XJIAPManager>();

            yield return new WaitForEndOfFrame();

            // SUCCESS is sent one frame-end later, and only if a listener exists.
            if (loadEvent != null)
            {
                loadEvent(LoadEvenetType.SUCCESS);
                Debug.Log("SUCCESS");
            }
        }

    }
}
