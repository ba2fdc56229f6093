/*
 * Routes string-named events to multicast EventHandler delegates kept in a dictionary. A post
 * invokes every listener for that name synchronously. A delayed post runs as a coroutine on a
 * MonoBehaviour supplied by the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public class XJEventManager : Singleton<XJEventManager>
    {
        private Dictionary<string, EventHandler> xjEventDictionary;

        public XJEventManager()
        {
            xjEventDictionary = new Dictionary<string, EventHandler>();
        }

        public void AddListener(string eventName, EventHandler callback)
        {
            if (xjEventDictionary.ContainsKey(eventName))
            {
                // Callbacks are combined, so adding the same callback twice makes it run twice per
                // post.
                xjEventDictionary[eventName] += callback;
            }
            else
            {
                xjEventDictionary.Add(eventName, callback);
            }
        }

        public void RemoveListener(string eventName, EventHandler callback)
        {
            if (xjEventDictionary.ContainsKey(eventName))
            {
                // Removing the last callback leaves the key mapped to a null delegate rather than
                // deleting it.
                xjEventDictionary[eventName] -= callback;
            }
            else
            {
                Debug.LogWarning("移除时间回调失败，字典中无此类型事件");
            }
        }

        public void PostNotification(string eventName, object sender, EventArgs args = null)
        {
            if (xjEventDictionary.ContainsKey(eventName))
            {
                // The null-conditional call covers keys whose callbacks were all removed; such
                // posts do nothing and log no warning.
                xjEventDictionary[eventName]?.Invoke(sender, args);
            }
            else
            {
                Debug.LogWarning("发送事件： " + eventName + " 通知失败，无监听者");
            }
        }

        public void PostNotificationDelay(string eventName, object sender, EventArgs args, MonoBehaviour owner, float delayTime)
        {
            // The coroutine belongs to owner, so it stops if owner is disabled or destroyed before
            // the delay ends.
            owner.StartCoroutine(PostNotification(eventName, sender, args, delayTime));
        }

        private IEnumerator PostNotification(string eventName, object sender, EventArgs args, float delayTime)
        {
            if (delayTime > 0)
            {
                // With a delay of zero or less there is no yield, so the post happens inside the
                // StartCoroutine call.
                yield return new WaitForSeconds(delayTime);
            }
            PostNotification(eventName, sender, args);
        }

        public void RemoveAllListener(string eventName)
        {
            // Deletes the key entirely, so later posts under this name log the no-listener
            // warning.
            xjEventDictionary.Remove(eventName);
        }

    }
}
