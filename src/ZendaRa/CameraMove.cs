/*
 * A scene-wide camera controller reached through the static Instance. It measures the orthographic
 * view in world units, exposes horizontal screen bounds, and switches between follow, shake and
 * zoom modes. Shake and zoom run as timed coroutines that give control back to FollowTarget when
 * they end, reusing the last stored target.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa
{
    public class CameraMove : MonoBehaviour
    {

        public static CameraMove Instance;
        private CameraMode cameraMode;

        private Vector2 screenLimitation;

        private Transform targetTransform;
        private Transform opponentTransform;

        public CameraMoveToPlayerConfig moveToPlayerConfig;
        public CameraShakeConfig smallCameraShakeConfig;
        public CameraShakeConfig bigCameraShakeConfig;
        public ZoomConfig zoomConfig;

        private Camera mainCamera;
        private float cameraPositionZ;
        private float orthSize;
        private float orthFractor;


        private Vector3 shakeStartPosition;
        private float shakeTime;
        private Vector3 shakeShift;
        private CameraShakeConfig cameraShakeConfig;

        private float screenWidthInWorld;
        private float screenHeightInWorld;
        private float goldDividingLine;

        private float cameraDistance;

        private void Awake()
        {
            Instance = this;
            mainCamera = GetComponent<Camera>();
            cameraPositionZ = transform.localPosition.z;
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, cameraPositionZ);
            orthFractor = (float)Screen.height / (float)Screen.width * 0.5f;
            // Orthographic size is half the view height. For example, size 5 at a 16:9 aspect
            // gives a height of 10 and a width of about 17.78 world units.
            screenHeightInWorld = 2 * mainCamera.orthographicSize;
            screenWidthInWorld = screenHeightInWorld * mainCamera.aspect;
            goldDividingLine = 1.5f;

            // Horizontal bounds are inset 0.5 units from each edge around the camera's x in Awake.
            // With the 17.78-wide example and x at 0, this gives about (-8.39, 8.39). The bounds
            // are never recomputed.
            screenLimitation = new Vector2(transform.position.x - screenWidthInWorld / 2 + 0.5f, transform.position.x + screenWidthInWorld / 2 - 0.5f);
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        public CameraMode CameraMode { get { return cameraMode; } }
        public Vector2 ScreenLimitation { get { return screenLimitation; } }
        public Camera MainCamera { get { return mainCamera; } }
        public float ScreenWidthInWorld { get { return screenWidthInWorld; } }
        public float ScreenHeightInWorld { get { return screenHeightInWorld; } }
        public float GoldDividingLine { get { return goldDividingLine; } }
        public float CameraDistance { get { return cameraDistance; } }

        void Start()
        {
            // Recomputes the world extents so values read after Start match the camera at that
            // moment. screenLimitation keeps its Awake values.
            screenHeightInWorld = 2 * mainCamera.orthographicSize;
            screenWidthInWorld = screenHeightInWorld * mainCamera.aspect;
            cameraDistance = Mathf.Abs(transform.position.z);
        }

        void Update()
        {
            cameraDistance = Mathf.Abs(transform.position.z);
        }

        public void SetCameraSmallShake()
        {
            // The config must be set before the coroutine starts, because entering Shake reads its
            // shakeTime. Each call starts its own coroutine, so overlapping shakes each switch
            // back to FollowTarget when their own timer ends.
            cameraShakeConfig = smallCameraShakeConfig;
            StartCoroutine(SetCameraShake());
        }

        public void setCameraBigShake()
        {
            cameraShakeConfig = bigCameraShakeConfig;
            StartCoroutine(SetCameraShake());
        }

        private IEnumerator SetCameraShake()
        {
            SetCameraMode(CameraMode.Shake);
            yield return new WaitForSeconds(cameraShakeConfig.shakeTime);
            // Going back through SetCameraMode also resets orthSize to orthogMin.
            SetCameraMode(CameraMode.FollowTarget, targetTransform);
        }

        public void SetCameraMode(CameraMode mode, Transform target = null)
        {
            cameraMode = mode;
            switch (mode)
            {
                case CameraMode.FollowTarget:
                    orthSize = moveToPlayerConfig.orthogMin;
                    targetTransform = target;
                    break;
                case CameraMode.Shake:
                    shakeStartPosition = transform.position;
                    shakeTime = cameraShakeConfig.shakeTime;
                    break;
                case CameraMode.Zoom:
                    targetTransform = target;
                    StartCoroutine(StartZoom());
                    break;
            }
        }

        public void SetOrthSize(float size)
        {
            if (cameraMode == CameraMode.FollowTarget)
            {
                // size acts as a fraction of orthogMax and is clamped to the configured range. For
                // example, with min 5 and max 8: size 0.5 gives 4, clamped up to 5; size 1 gives
                // 8; size 2 gives 16, clamped down to 8. Calls made in other modes are ignored.
                orthSize = Mathf.Clamp(size * moveToPlayerConfig.orthogMax, moveToPlayerConfig.orthogMin, moveToPlayerConfig.orthogMax);
            }
        }

        private IEnumerator StartZoom()
        {
            yield return new WaitForSeconds(zoomConfig.zoomTime);
            // Restores normal time scale, then sets the mode field directly. Unlike SetCameraMode,
            // this neither resets orthSize nor changes targetTransform.
            TimeManager.Instance.SetTimeScale(1);
            cameraMode = CameraMode.FollowTarget;
        }
    }
}
