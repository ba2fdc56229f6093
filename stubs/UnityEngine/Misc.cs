// Stand-in for Unity's smaller modules: animation, audio, sprites and rendering, GL and Gizmos, Android JNI, remote settings, social platform and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Imitates smaller Unity modules with no engine behind them. Animator states are timed from
    /// Time.time. Audio and Android calls print console lines. Drawing calls do nothing. Remote
    /// settings answer their defaults. WWW makes a real background HTTP GET.
    /// </summary>
    public struct AnimatorStateInfo
    {
        private readonly string m_Name;
        private readonly float m_NormalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }
    }

    /// <summary>
    /// Plays named states with no clips: a state's normalizedTime grows by one a second of scaled
    /// time since it was played.
    /// </summary>
    public class Animator : Behaviour
    {
        private string m_State;
        private float m_StartTime;
        private float m_StartNormalized;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_State = stateName;
            m_StartTime = Time.time;
            m_StartNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State, CurrentNormalizedTime());
        }

        private float CurrentNormalizedTime()
        {
            if (m_State == null)
            {
                return 0f;
            }
            // normalizedTime grows by one per second of Time.time, whatever the state's length,
            // and the layer argument is ignored; in Unity it counts passes through the state's
            // clip.
            return m_StartNormalized + (Time.time - m_StartTime);
        }
    }

    /// <summary>A placeholder clip: a name.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays placeholder clips: each play prints "[Audio] play &lt;clip name&gt;".
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            Announce(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            PlayOneShot(oneShot, 1f);
        }

        /// <summary>
        /// volumeScale is ignored in this stub; in Unity it scales the one-shot's volume.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot != null)
            {
                Announce(oneShot);
            }
        }

        /// <summary>
        /// Stop does nothing in this stub, since no sound plays; Unity's stops the clip that is
        /// playing.
        /// </summary>
        public void Stop()
        {
        }

        private void Announce(AudioClip played)
        {
            Console.WriteLine("[Audio] play " + played.name);
        }
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader in this stub, unlike Unity, where a name that matches no
            // shader gives null.
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    /// <summary>Drawing with it does nothing.</summary>
    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Shader shader)
        {
            name = shader != null ? shader.name : "";
        }

        public int passCount
        {
            // Always one pass in this stub, whatever the shader; in Unity the count comes from the
            // material's shader.
            get { return 1; }
        }

        public void SetFloat(string name, float value)
        {
        }

        public bool SetPass(int pass)
        {
            // Always reports success and sets up nothing, unlike Unity, which can return false
            // when the pass cannot be set.
            return true;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Immediate-mode drawing: every call does nothing.</summary>
    public static class GL
    {
        public const int QUADS = 7;

        public static void Begin(int mode)
        {
        }

        public static void End()
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }

        public static void TexCoord3(float x, float y, float z)
        {
        }

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void LoadIdentity()
        {
        }
    }

    /// <summary>Editor drawing: keeps color and matrix, draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color = UnityEngine.Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    /// <summary>
    /// A Java object reached through JNI. Nothing runs: creations and calls print an
    /// "[Android] ..." line describing them; reads return defaults, or new objects named after
    /// where they came from.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;
        private readonly string m_Description;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            if (className == "java.lang.String" && args != null && args.Length == 1)
            {
                // A Java string stands for its text, and making one is not worth a line.
                m_Description = Describe(args[0]);
                return;
            }
            m_Description = className + "(" + DescribeAll(args) + ")";
            Print("new " + m_Description);
        }

        /// <summary>For classes and objects that come from a field or a call: nothing is printed.</summary>
        internal AndroidJavaObject(string className, string description, bool unprinted)
        {
            m_ClassName = className;
            m_Description = description;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(m_Description + "." + methodName + "(" + DescribeAll(args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            string call = m_Description + "." + methodName + "(" + DescribeAll(args) + ")";
            Print(call);
            return Result<T>(m_Description + "." + methodName + "()");
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(m_ClassName + "." + fieldName);
        }

        public void Dispose()
        {
        }

        private static T Result<T>(string description)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(description, description, true);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)"";
            }
            return default(T);
        }

        private static void Print(string line)
        {
            Console.WriteLine("[Android] " + line);
        }

        private static string DescribeAll(object[] args)
        {
            if (args == null)
            {
                return "";
            }
            return string.Join(", ", args.Select(Describe));
        }

        private static string Describe(object arg)
        {
            if (arg == null)
            {
                return "null";
            }
            AndroidJavaObject obj = arg as AndroidJavaObject;
            if (obj != null)
            {
                return obj.m_Description;
            }
            if (arg is string)
            {
                return "\"" + arg + "\"";
            }
            if (arg is IFormattable)
            {
                return ((IFormattable)arg).ToString(null, CultureInfo.InvariantCulture);
            }
            return arg.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, className, true)
        {
        }
    }

    /// <summary>No server: never updates, every key answers its default.</summary>
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return defaultValue;
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return defaultValue;
        }
    }

    /// <summary>The social platform front: the platform that was activated (Play Games here).</summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }

    /// <summary>
    /// An HTTP GET made for real in the background. Yield it from a coroutine to wait until it
    /// is done.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private volatile bool m_Done;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private readonly Task m_Fetch;

        public WWW(string url)
        {
            m_Fetch = Task.Run(() => Fetch(url));
        }

        // The network runs in real time while the host runs frames as fast as it can: asking
        // waits up to one frame's time for the answer, so a frame-counted timeout stays real.
        public bool isDone
        {
            get
            {
                if (!m_Done)
                {
                    m_Fetch.Wait(TimeSpan.FromSeconds(Time.unscaledDeltaTime));
                }
                return m_Done;
            }
        }

        public float progress
        {
            get { return m_Done ? 1f : 0f; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public string text
        {
            get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : ""; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public void Dispose()
        {
            if (!m_Done)
            {
                m_Cancel.Cancel();
            }
        }

        /// <summary>Form-style escaping: spaces become '+', other reserved characters %xx.</summary>
        public static string EscapeURL(string s)
        {
            return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8);
        }

        private async Task Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.GetAsync(address, m_Cancel.Token))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token);
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e is OperationCanceledException ? "Aborted" : e.Message;
            }
            m_Done = true;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void Authenticate(ILocalUser user, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);
    }
}
