using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A view driven by the ContextManager. OnEnter shows the view on top and runs InitOnce the
    /// first time, OnExit only deactivates it, and OnPause and OnResume leave it as it is.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        private bool isInited;

        public virtual void InitOnce(BaseContext context)
        {
        }

        public virtual void OnEnter(BaseContext context)
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            if (!isInited)
            {
                isInited = true;
                InitOnce(context);
            }
        }

        public virtual void OnExit(BaseContext context)
        {
            gameObject.SetActive(false);
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }
    }
}
