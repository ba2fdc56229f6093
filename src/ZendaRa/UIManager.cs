using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Makes each view once from its UIType path under the scene's Canvas and hands out that
    /// instance until it is destroyed.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        private Dictionary<string, BaseView> viewDictionary = new Dictionary<string, BaseView>();
        private Transform canvas;

        /// <summary>
        /// Call at the start of a scene, before its first Push: forgets the old scene's views and
        /// contexts and finds the new Canvas.
        /// </summary>
        public void Init()
        {
            viewDictionary.Clear();
            ContextManager.Instance.Clear();
            canvas = GameObject.Find("Canvas").transform;
        }

        public BaseView GetSingleUI(UIType uiType)
        {
            BaseView view;
            if (viewDictionary.TryGetValue(uiType.Path, out view) && view != null)
            {
                return view;
            }

            GameObject viewObject = GameObject.Instantiate(Resources.Load<GameObject>(uiType.Path), canvas);
            viewObject.name = uiType.Name;
            view = viewObject.GetComponent<BaseView>();
            viewDictionary[uiType.Path] = view;
            return view;
        }
    }
}
