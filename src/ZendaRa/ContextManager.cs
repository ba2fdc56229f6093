using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// Stack of open views. Push pauses the top view and enters the new one; Pop exits the top
    /// view and resumes the one below.
    /// </summary>
    public class ContextManager : Singleton<ContextManager>
    {
        private Stack<BaseContext> contextStack = new Stack<BaseContext>();

        public void Push(BaseContext nextContext)
        {
            if (contextStack.Count > 0)
            {
                BaseContext curContext = contextStack.Peek();
                UIManager.Instance.GetSingleUI(curContext.ViewType).OnPause(curContext);
            }

            contextStack.Push(nextContext);
            UIManager.Instance.GetSingleUI(nextContext.ViewType).OnEnter(nextContext);
        }

        public void Pop()
        {
            BaseContext curContext = contextStack.Pop();
            UIManager.Instance.GetSingleUI(curContext.ViewType).OnExit(curContext);

            if (contextStack.Count > 0)
            {
                BaseContext lastContext = contextStack.Peek();
                UIManager.Instance.GetSingleUI(lastContext.ViewType).OnResume(lastContext);
            }
        }

        /// <summary>
        /// Drops every context, for a new scene whose views are not those of the old one.
        /// </summary>
        public void Clear()
        {
            contextStack.Clear();
        }
    }
}
